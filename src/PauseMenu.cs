/*
 * Escape toggles pause, which stops time and attacks while the pause canvas shows. The buttons
 * play a click and swap button groups, resume by clearing paused, or return to the main menu.
 * paused is static, so every reader sees the same state across scenes.
 */
using UnityEngine;

public class PauseMenu : MonoBehaviour {

    public static bool paused; 
    public GameObject canvas;
    public string mainMenu;
    AudioSource source;
    public AudioClip click;
    public GameObject[] buttons;
    public GameObject[] optionButtons;
    public GameObject player;
    public SoundManager sound; 

    void Update()
    {
        source.volume = SettingManager.sfxChange;

        if (player == null)
        {
            player = GameObject.Find("Player");
        }

        if (Input.GetKeyDown(KeyCode.Escape))
        {
            // Only pausing is handled here; clearing paused, by Escape or ResumeButton, is picked
            // up by the block below.
            paused = !paused; 

            if (paused)
            {
                Time.timeScale = 0; 
                PlayerTopDownController.canAttack = false;
                canvas.SetActive(true); 
            } 
        }
        // Runs on every unpaused frame, so time scale, attacks and the hidden canvas are set again
        // each frame.
        if (!paused)
        {
            Time.timeScale = 1; 
            paused = false;
            PlayerTopDownController.canAttack = true;
            canvas.SetActive(false);
        }
    } 

    void Awake()
    {
    }

	// Use this for initialization
	void Start ()
    {
        sound = GameObject.Find("SoundManager").GetComponent<SoundManager>();

        source = GetComponent<AudioSource>(); 
	} 

    /// <summary>
    /// Expects at least three entries in buttons and two in optionButtons.
    /// </summary>
    public void OptionsButton()
    {
        source.PlayOneShot(click);
        buttons[0].SetActive(false);
        buttons[1].SetActive(false);
        buttons[2].SetActive(false); 
        optionButtons[0].SetActive(true);
        optionButtons[1].SetActive(true); 
    }
    public void BackButton()
    {
        source.PlayOneShot(click);
        buttons[0].SetActive(true);
        buttons[1].SetActive(true);
        buttons[2].SetActive(true); 
        optionButtons[0].SetActive(false);
        optionButtons[1].SetActive(false); 
    }
    public void ResumeButton()
    {
        source.PlayOneShot(click);
        paused = false; 
    }
    public void ExitButton()
    {
        source.PlayOneShot(click);
        // paused, the level and the boss flag are static and carry into the next scene, so they
        // are cleared before leaving, as PlayerStats.Dead does.
        paused = false; 
        MapGenerator.Level = 0;
        NextLevel.BossLevel = false;
        // Player is found by the name PlayerGenerator gives its instance; once destroyed,
        // PlayerGenerator.Player compares equal to null, so the next PlayerGenerator.Start spawns
        // a new one.
        Destroy(player.gameObject); 
        Application.LoadLevel(mainMenu);
    }
}
