/*
 * Runs the menu screens. Awake loads an existing save into the game's static stats. Start enables
 * the load button from PlayerSave.hasSaved and starts the matching music. The button handlers
 * either swap which groups of GameObjects are visible or hand off to PlayerSave and SceneManager.
 * Every handler and Update use the AudioSource fetched in Start, so they assume Start has run.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System.IO;

public class MainMenu : MonoBehaviour {

    public string Main;

    AudioSource source;
    public AudioClip click; 
    public GameObject load;
    public GameObject NewGame; 
    public GameObject title;
    public GameObject[] buttons;
    public GameObject[] optionButtons;
    public GameObject loadPage;

    public string mainMenu;
    public string main;

    public SoundManager sound; 

    public bool isMainMenu; 
    public bool isGameOver; 
    public bool isLevelUp;

    public PlayerSave playerSave; 

    void Awake ()
    {
        // Awake runs before any Start in the scene, so saved stats are loaded before the menu sets
        // itself up. The save file, not the static flag, tells whether a save exists, so it is
        // also read after the game is started again.
        if (isMainMenu && File.Exists(Application.persistentDataPath + "/PlayerData.json"))
        {
            playerSave.LoadGame();
        }
    }

    // Use this for initialization
    void Start ()
    {
        // PlayerSave.hasSaved is static; on the main menu Awake has just set it from the file,
        // elsewhere it holds whatever the last save, load or new game left.
        if(PlayerSave.hasSaved)
        {
            if (load != null)
            {
                load.GetComponent<Button>().interactable = true; 
            } 
        } else
        {
            if (load != null)
            {
                load.GetComponent<Button>().interactable = false; 
            }

        }

        source = GetComponent<AudioSource>();

        if (isMainMenu)
        {
            sound.OnMainMenu ();
        } 

        if(isGameOver)
        {
            sound.OnGameOver ();
        }

        // These run after Awake's LoadGame, so on this screen the loaded health and arrows become
        // 2 and 10; LoadButton reads the file again before continuing.
        PlayerStats.Health = 2;
        PlayerTopDownController.arrowAmount = 10;
    }
    
    /// <summary>
    /// Expects buttons to hold at least four entries and optionButtons at least two.
    /// </summary>
    public void OptionsButton()
    {
        source.PlayOneShot(click);
        buttons[0].SetActive(false);
        buttons[1].SetActive(false);
        buttons[2].SetActive(false);
        buttons[3].SetActive(false);
        optionButtons[0].SetActive(true);
        optionButtons[1].SetActive(true); 
    }
    public void BackButton()
    {
        source.PlayOneShot(click);
        buttons[0].SetActive(true);
        buttons[1].SetActive(true);
        buttons[2].SetActive(true);
        buttons[3].SetActive(true);
        loadPage.SetActive(false);
        optionButtons[0].SetActive(false);
        optionButtons[1].SetActive(false);

    }
    /// <summary>
    /// NewGame resets the statics and overwrites the save with hasSaved false before the main scene
    /// loads.
    /// </summary>
    public void StartButton()
    {
        source.PlayOneShot(click);
        playerSave.NewGame();
        SceneManager.LoadScene(main);
    }
    public void NewGameStart()
    {
        source.PlayOneShot(click);
        NewGame.SetActive(true);
        title.SetActive(false);
        buttons[0].SetActive(false);
        buttons[1].SetActive(false);
        buttons[2].SetActive(false);
        buttons[3].SetActive(false);
    }
    public void ExitButton()
    {
        source.PlayOneShot(click);
        Application.Quit();
    }
    public void LoadButton()
    {
        // Only screens with a load button reload the save; elsewhere the main scene starts with
        // the stats already in memory.
        if (load != null)
        {
            playerSave.LoadGame();
        } 
        source.PlayOneShot(click);
        SceneManager.LoadScene(main);
    }
    public void LoadPage()
    {
        playerSave.LoadGame();
        buttons[0].SetActive(false);
        buttons[1].SetActive(false);
        buttons[2].SetActive(false);
        buttons[3].SetActive(false);
        loadPage.SetActive(true);
        source.PlayOneShot(click);
    }
    public void MainButton()
    {
        source.PlayOneShot(click);
        SceneManager.LoadScene(mainMenu);
    }
    void Update ()
    {
        // Read each frame so a change on the options screen applies at once.
        source.volume = SettingManager.sfxChange; 
    }
}
