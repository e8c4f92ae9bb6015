/*
 * Tracks the player's health, hit cooldown, death sequence and a level clock, keeping most of it
 * in static fields so other scripts can read and change it. Enemy contact in OnCollisionStay2D and
 * outside calls to PlayerHit both start the Hit flash and take one health point. When health
 * reaches -1, Dead freezes the player, waits three seconds, stops time, resets level state and
 * loads the game-over scene. Update runs the invulnerability countdown and advances levelTime,
 * rolling each full minute into minutes.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class PlayerStats : MonoBehaviour
{
    public string MainMenu;

    public static int Health = 2;
    /// <summary>
    /// Seconds of invulnerability left. The first window after a hit lasts 2 seconds; later ones
    /// last 1 second because Update resets it to 1.
    /// </summary>
    private float hitReady = 2f;
    public Sprite fullHealth;
    public GameObject healthObj;
    public MapGenerator map;
    AudioSource source;
    public AudioClip hit;
    public GameObject deadPlayer;
    public GameObject[] healthImages;


    public static bool readyToHit = true;
    public static bool isDead;
    public static float attack;
    public static float ArrowDamage;
    public static float Crit = 0;

    public SoundManager sound;
    public string GameOver;
    public GameObject deathTransition;
    private Animator anim;
    public static bool timer;
    /// <summary>
    /// Grows while timer is false, and Timer sets it back to 0 each time it reaches 60 seconds.
    /// </summary>
    public static float levelTime =0;
    public static int seconds;
    public static int minutes;

    void Awake()
    {
    }
	// Use this for initialization
	void Start ()
    {
        Debug.Log(Health);
        anim = deathTransition.GetComponent<Animator>();
        sound = GameObject.Find("SoundManager").GetComponent<SoundManager>();
        isDead = false;
        source = GetComponent<AudioSource>();
    }

    void Update()
    {
        source.volume = SettingManager.sfxChange;
        // seconds is read before Timer runs and before this frame's time is added, so it shows 60
        // only on the frame of the rollover.
        seconds = (int)levelTime;
        Timer();
        if (!readyToHit)
        {
            // Subtract the time since Update was last called from the timer.
            hitReady -= Time.deltaTime;

            // If the timer runs out, the player can be hit again.
            if (hitReady <= 0f)
            {
                Debug.Log("Can be hit again");
                readyToHit = true;
                hitReady = 1f;
            }
        }
        if (!timer)
        {
            levelTime += Time.deltaTime;
        }
    }

    public void PlayerHit()
    {
        StartCoroutine(Hit());
        Health--;
        // From the starting 2, the third hit brings Health to -1 and starts Dead.
        if (Health == -1)
        {
            StartCoroutine(Dead());
        }
    }

    void OnCollisionStay2D(Collision2D coll)
    {
        if (coll.gameObject.tag == "Enemy")
        {
            // Hit clears readyToHit, so contact lasting many physics steps costs only one point
            // per invulnerability window.
            if (readyToHit)
            {
                StartCoroutine(Hit());
                Health--;
                if (Health == -1)
                {
                    StartCoroutine(Dead());
                }
            }
        }
    }
    public void PlayerHealth()
    {

    }

    public void ContinueButton()
    {
        Time.timeScale = 1;
        Application.LoadLevel(MainMenu);
    }

    IEnumerator Hit()
    {
        readyToHit = false;
        source.PlayOneShot(hit);
        gameObject.GetComponent<SpriteRenderer>().color = new Color(255, 255, 255, 0);
        yield return new WaitForSeconds(.1f);
        gameObject.GetComponent<SpriteRenderer>().color = new Color(255, 255, 255, 255);
        Debug.Log(Health);
    }

    IEnumerator Dead()
    {
        isDead = true;
        GetComponent<Rigidbody2D>().constraints = RigidbodyConstraints2D.FreezeAll;
        sound.OnDeath();
        GetComponent<PlayerTopDownController>().enabled = false;
        deadPlayer.SetActive(true);
        anim.SetInteger("State", 1);
        GetComponent<SpriteRenderer>().enabled = false;
        GetComponent<BoxCollider2D>().enabled = false;
        // Waits in scaled time, so this must finish before timeScale goes to 0.
        yield return new WaitForSeconds(3f);
        Time.timeScale = 0;
        MapGenerator.Level = 0;
        NextLevel.BossLevel = false;
        // Real time, since scaled time stands still once timeScale is 0.
        yield return new WaitForSecondsRealtime(0.01f);
        SceneManager.LoadScene(GameOver);
        Destroy(gameObject);
    }
    void Timer()
    {
        if (seconds >= 60)
        {
            minutes++;
            levelTime = 0;
        }
    }
}
