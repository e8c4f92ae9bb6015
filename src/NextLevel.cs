/*
 * When the player touches this trigger, it raises MapGenerator.Level, covers the screen and plays
 * a sound. It then loads the regular level scene, or the boss scene on reaching level 6, and sets
 * the static BossLevel flag that PlayerGenerator reads after the load.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class NextLevel : MonoBehaviour {

    public GameObject player;
    public GameObject cover;
    public GameObject npc;
    AudioSource source;
    public AudioClip nextLevel; 
    public bool startLevel;
    public string MainLevel;
    public string bossLevel;
    public static bool BossLevel;  

	// Use this for initialization
	void Start ()
    {
        player = GameObject.Find("Player");
        source = GetComponent<AudioSource>();
        npc.SetActive(false); 
	}

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.tag == "Player")
        {
            MapGenerator.Level += 1;
            cover.SetActive(true);
            source.PlayOneShot(nextLevel);
            // Example: leaving level 5 makes the count 6, so without startLevel only the boss
            // branch below loads a scene.
            if (startLevel || MapGenerator.Level <=5)
            {
                SceneManager.LoadScene(MainLevel);
            }
            if (MapGenerator.Level == 6)
            {
                SceneManager.LoadScene(bossLevel);
                // LoadScene completes on a later frame, so this flag is set before the new scene
                // reads it.
                BossLevel = true; 
            } else
            {
                BossLevel = false; 
            }
        }
    }
	
	// Update is called once per frame
	void Update () {

        if(player == null)
        {
            player = GameObject.Find("Player");
        }
        source.volume = SettingManager.sfxChange;
        if (MapGenerator.Level == 1)
        {
            npc.SetActive(true);
        }
        else
        {
            npc.SetActive(false);
        }

    }
}
