/*
 * Drives a fireball projectile. It plays its cast sound on spawn and removes itself after three
 * seconds or on touching a Bounds collider. Touching a FireBounds collider or the player switches
 * its animator to state 1, and touching the player also reports a hit to the object named Player.
 * When isBlood is set, it spawns a randomly rotated trail object every 0.1 seconds.
 */
using UnityEngine;

public class FireBall : MonoBehaviour
{
	private Animator anim;
	private PlayerStats player;
	private AudioSource source;
	public AudioClip hit;
	public AudioClip cast;
	private float FireBallDespawnerTimer = 3;
	private float fireReady = 0.1f;
	private bool readyToFire = false;
	public bool isBlood = false;
	public GameObject trail;

	void OnTriggerEnter2D(Collider2D other)
	{

		if (other.gameObject.tag == "FireBounds")
		{
			anim.SetInteger("State", 1);
		}
		if (other.gameObject.tag == "Bounds")
		{

			Destroy(gameObject);

		}
		if(other.gameObject.tag == "Player")
		{
			anim.SetInteger("State", 1);
			GameObject.Find("Player").GetComponent<PlayerStats>().PlayerHit();
		}
	}

    // Start is called before the first frame update
    void Start()
    {
		source = GetComponent<AudioSource>();
		anim = GetComponent<Animator>();
		source.PlayOneShot(cast);
    }

    // Update is called once per frame
    void Update()
    {
		// Volume is read from the shared setting every frame, so a change applies while the
		// fireball is still flying.
		source.volume = SettingManager.sfxChange;
		FireBallDespawnerTimer -= Time.deltaTime;
		if(FireBallDespawnerTimer <= 0)
		{	
			Destroy(this.gameObject);
		}

		if(!readyToFire)
		{
			fireReady -= Time.deltaTime;
			if(fireReady <= 0)
			{
				// The countdown is reset before the flag is raised so that trails repeat every 0.1
				// s; with isBlood off, the flag simply stays true and no trail is spawned.
				fireReady = 0.1f;
				readyToFire = true;
			}
		}
		if(readyToFire)
		{
			if(isBlood)
			{
 				Instantiate(trail, transform.position, Quaternion.Euler(0, 0, Random.Range(0, 360)));
				readyToFire = false;
			}
		}
    }
}
