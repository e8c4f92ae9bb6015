/*
 * Reads input to move the player, turn it to face a direction, swing a sword and fire arrows.
 * FixedUpdate sets the Rigidbody2D velocity. Update picks a facing from the first held direction,
 * turns the hit range and arrow emitter to match, runs the reload and swing countdowns, and starts
 * Attack every frame. Attack reads the fire buttons, raycasts for crates and enemies or spawns an
 * arrow, and rolls damage into PlayerStats. Speed, cooldown, damage and ammo are static so other
 * scripts can change them.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PlayerTopDownController : MonoBehaviour {

    //Values for your player.

    //Movement speed.
    public static float speed = 4f;

    //Ready to fire an arrow.
    public static bool readyToFire = false;
    /// <summary>
    /// Reload countdown. It starts at 1 second, so the first arrow is ready a second after Start;
    /// later reloads take 0.5 seconds.
    /// </summary>
    private float fireReady = 1f;

    //Cooldown between swings.
    public static float coolDown = 0.75f;
    private bool readyToSwing = true;
    /// <summary>
    /// Swing countdown; the first cooldown lasts 1 second.
    /// </summary>
    private float swingReady = 1f;

    //Check for swings
    public GameObject hitRange;

    //Shooting speed
    public float arrowSpeed = 20f;


    //Layer mask for the attack raycast.
    public LayerMask mask = -1;

    public GameObject player;
    Animator anim;
    AudioSource source;
    public AudioClip swing;
    public AudioClip shoot;
    public AudioClip reload;
    public AudioClip walk;


    //Check for Slash.
    public static bool attack;

    public GameObject emitter;

    //Hold arrow prefab
    public GameObject arrow;

    //List to hold instances of arrows.
    public GameObject[] arrowClone;
    /// <summary>
    /// Next slot in arrowClone. It wraps to 0 at the array's end, so the array is reused as a ring.
    /// </summary>
    private int arrowNum;

    //Quiver size.
    public static int arrowAmount = 20;

    private bool active;

    //Bomb amount
    public static int bombNum = 3;

    //Max Health
    public static int maxHealth = 6;

    //Max and Min for slash.
    public static float attackMaxDamage = 5.0f;
    public static float attackMinDamage = 2.0f;
    //Max and Min with arrows. +2 because of arrow bonus.
    public static float maxArrowDamage = attackMaxDamage + 2;
    /// <summary>
    /// Static initializers run once, in textual order, so these and the crit values below are fixed
    /// at 7, 4, 10 and 12. They do not follow later changes to attackMaxDamage or attackMinDamage.
    /// </summary>
    public static float minArrowDamage = attackMinDamage + 2;

    public static int critChance = 5;
    public static float critAttackDamage = attackMaxDamage + 5;
    public static float critArrowDamage = maxArrowDamage + 5;
    private Vector2 dir;

    public Crate crate;
    Transform arrowTran;
    private bool startRoom;


    public GameObject bomb;


    //Allows player to attack.
    public static bool canAttack;

    // Use this for initialization
    void Start () {
        anim = GetComponent<Animator>();
        StartCoroutine(Attack());
        source = GetComponent<AudioSource>();
        readyToFire = false;
        // Start faces down, matching the S branch in Update, so a swing or shot before any
        // movement input goes downward.
        dir = new Vector2(0, -1);
        anim.SetInteger("State", 1);
        hitRange.transform.eulerAngles = new Vector3(0, 0, 0);
        emitter.transform.localPosition = new Vector3(0.05f, -0.04f, 0);
        emitter.transform.eulerAngles = new Vector3(0, 0, 225);
    }

    void FixedUpdate()
    {
        
        //Player movement.
        float moveHorizontal = Input.GetAxisRaw("Horizontal");
        float moveVertical = Input.GetAxisRaw("Vertical");

        // Raw axes set the velocity directly with no acceleration. With both axes at 1 and speed 4
        // the vector is (4, 4), about 5.66 units per second.
        GetComponent<Rigidbody2D>().velocity = new Vector2(moveHorizontal * speed, moveVertical * speed);
    }

    // Update is called once per frame
    void Update () {
        source.volume = SettingManager.sfxChange;
        // The branches are checked in this order, so when two directions are held, down beats
        // right, right beats up and up beats left. Each branch sets dir for the raycast and the
        // arrow force, an animator state from 1 to 4, and matching hitRange and emitter poses.
        if (Input.GetKey(KeyCode.S) || Input.GetAxisRaw("Vertical") < 0)
        {
            dir = new Vector2(0, -1);
            anim.SetInteger("State", 1);
            hitRange.transform.eulerAngles = new Vector3(0, 0, 0);
            emitter.transform.localPosition = new Vector3(0.05f, -0.04f, 0);
            emitter.transform.eulerAngles = new Vector3(0, 0, 225);
            StartCoroutine(Attack());
        }
        else if (Input.GetKey(KeyCode.D) || Input.GetAxisRaw("Horizontal") > 0)
        {
            dir = new Vector2(1, 0);
            anim.SetInteger("State", 2);
            hitRange.transform.eulerAngles = new Vector3(0, 0, 90);
            emitter.transform.localPosition = new Vector3(0.08f, 0f, 0);
            emitter.transform.eulerAngles = new Vector3(0, 0, 315);
            StartCoroutine(Attack());
        }
        else if (Input.GetKey(KeyCode.W) || Input.GetAxisRaw("Vertical") > 0)
        {
            dir = Vector2.up;
            anim.SetInteger("State", 3);
            hitRange.transform.eulerAngles = new Vector3(0, 0, 180);
            emitter.transform.localPosition = new Vector3(-0.05f, 0.04f, 0);
            emitter.transform.eulerAngles = new Vector3(0, 0, 45);
            StartCoroutine(Attack());
        }
        else if (Input.GetKey(KeyCode.A) || Input.GetAxisRaw("Horizontal") < 0)
        {
            dir = new Vector2(-1, 0);
            anim.SetInteger("State", 4);
            hitRange.transform.eulerAngles = new Vector3(0, 0, 270);
            emitter.transform.localPosition = new Vector3(-0.08f, 0f, 0);
            emitter.transform.eulerAngles = new Vector3(0, 0, 135);
            StartCoroutine(Attack());
        }
        else
        {
            anim.SetInteger("State", 0);
            StartCoroutine(Pause());
            // Every branch starts Attack, so the fire buttons are polled each frame. Attack's code
            // up to its first yield runs at once, inside this call.
            StartCoroutine(Attack());
        }

        //If the player is reloading.
        if (!readyToFire)
        {
            // Subtract the time since Update was last called from the timer.
            fireReady -= Time.deltaTime;

            // If the timer runs out, the player is ready to fire.
            if (fireReady <= 0f)
            {
                // ... Player is ready to fire.
                readyToFire = true;
                fireReady = 0.5f;
                source.PlayOneShot(reload);
            }
        }

        if (!readyToSwing)
        {
            // Subtract the time since Update was last called from the timer.
            swingReady -= Time.deltaTime;

            // If the timer runs out, the player is ready to swing.
            if (swingReady <= 0f)
            {
                readyToSwing = true;
                // coolDown is read only here, so a change to it applies from the next cooldown
                // onward.
                swingReady = coolDown;
            }
        }

    }

    IEnumerator Pause()
    {
        yield return new WaitForSeconds(1f);
    }

    IEnumerator Attack()
    {
        if (readyToSwing && canAttack)
        {
            if (Input.GetButtonDown("Fire1"))
            {
                source.PlayOneShot(swing);
                //Button pressed.
                //Check what direction player is facing and swings their sword that way.

                    anim.SetInteger("State", 5);
                // Waits in scaled time, so the hit is checked a moment after the swing sound and
                // animation start.
                yield return new WaitForSeconds(0.01f);
                            
                    // Casts 0.8 units from the player along the facing, only against layers in
                    // mask. Only the first collider hit counts, so a crate in front shields an
                    // enemy behind it.
                    RaycastHit2D hit = Physics2D.Raycast(transform.position, dir, 0.8f, mask.value);

                    if (hit.collider != null)
                    {
                        if (hit.collider.tag == "Crate")
                        {
                            Debug.Log("hit");
                            GameObject crate = hit.transform.gameObject;

                            Crate crateComp = (Crate)crate.GetComponent(typeof(Crate));
                            crateComp.CrateHit();
                        }
                    }
                    
                    if(hit.collider != null)
                    {
                        if (hit.collider.tag == "Enemy")
                        {
                            //chance
                            float critRoll = UnityEngine.Random.Range(0, 101);
                            if (critRoll < critChance)
                            {
                                PlayerStats.attack = critAttackDamage;
                                Debug.Log("Crit");
                            }
                            else
                            {
                                // The float overload includes both ends, so with the defaults the
                                // damage lies between 2 and 5.
                                PlayerStats.attack = UnityEngine.Random.Range(attackMinDamage, attackMaxDamage );
                            }
                            //combat
                            Debug.Log(PlayerStats.attack);
                            // The rolled damage is left in PlayerStats.attack before HitEnemy is
                            // called; then the enemy is pushed along the facing with a force of
                            // 100.
                            GameObject enemy = hit.transform.gameObject;

                            Enemy em = (Enemy)enemy.GetComponent(typeof(Enemy));
                            em.HitEnemy();
                            em.GetComponent<Rigidbody2D>().AddForce(dir * 100);
                        }
                    }
                // Cleared after any swing, hit or miss, which starts the countdown in Update.
                readyToSwing = false;
            }

            if (Input.GetButtonUp("Fire1"))
            {
                anim.SetInteger("State", 0);
            }



        }

        if (readyToFire && canAttack)
        {
            if (Input.GetButtonDown("Fire2") && arrowAmount > 0)
            {
                float critRoll = UnityEngine.Random.Range(0, 101);
                if (critRoll < critChance)
                {
                    PlayerStats.ArrowDamage = critArrowDamage;
                }
                else
                {
                    PlayerStats.ArrowDamage = UnityEngine.Random.Range(minArrowDamage, maxArrowDamage);
                }
                source.PlayOneShot(shoot);
                // Arrows spawn at the emitter's position with z 0, turned to the emitter's z
                // angle, and get one push of dir times arrowSpeed.
                arrowClone[arrowNum] = Instantiate(arrow, new Vector3(emitter.transform.position.x, emitter.transform.position.y), Quaternion.Euler(0, 0, emitter.transform.eulerAngles.z));
                arrowClone[arrowNum].GetComponent<Rigidbody2D>().AddForce(dir * arrowSpeed, ForceMode2D.Force);
                arrowNum++;
                arrowAmount--;
                // Wrapping means the next shot replaces the oldest stored reference.
                if (arrowNum >= arrowClone.Length)
                {
                    arrowNum = 0;
                }
                anim.SetInteger("State", 7);
                readyToFire = false;
                yield return new WaitForSeconds(0.01f);
            }

            if (Input.GetButtonUp("Fire2"))
            {
                anim.SetInteger("State", 0);
            }
                
         }


    }
}
