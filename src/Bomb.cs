/*
 * Runs a bomb's single timed detonation. On its first frame it starts a sequence that plays the
 * fuse, spawns an explosion effect, hurts the player if inside the blast trigger, and raises the
 * static Detonate flag when an enemy or crate is inside. The trigger callbacks keep the in-bounds
 * flags current while the blast collider is on.
 */
using UnityEngine;
using System.Collections;

public class Bomb : MonoBehaviour {

	Animator anim;
	public GameObject explode;
	public GameObject bomb;
	bool doOnce;
	public bool playerinBounds;
	public bool enemyinBounds;
	AudioSource source;
	public AudioClip hit;
	public AudioClip fuse;
	/// <summary>
	/// Shared by all bombs; Crate clears it after taking blast damage.
	/// </summary>
	public static bool Detonate;
	Enemy enemy;
	// Use this for initialization
	void Start ()
	{
		anim = GetComponent<Animator> ();
		source = GetComponent<AudioSource> ();
	}

	private void OnTriggerEnter2D(Collider2D other)
	{
		if(other.gameObject.tag == "Player")
		{
			playerinBounds = true;
		}

		if(other.gameObject.tag == "Enemy" || other.gameObject.tag == "Crate"){
			enemyinBounds = true;
		}
	}

	private void OnTriggerExit2D(Collider2D other)
	{
		if(other.gameObject.tag == "Player")
		{
			playerinBounds = false;
		}

		if(other.gameObject.tag == "Enemy" || other.gameObject.tag == "Crate"){
			enemyinBounds = false;
		}
	}

	IEnumerator BombDetonate()
	{
		// Turning the blast circle on first lets the trigger callbacks set the in-bounds flags
		// during the 0.6 s before they are read.
		GetComponent<CircleCollider2D>().enabled = true;
		source.PlayOneShot (fuse);
		anim.SetInteger ("State", 1);
		yield return new WaitForSeconds (0.5f);
		source.Stop ();
		yield return new WaitForSeconds (0.1f);
		bomb = Instantiate (explode, new Vector3 (transform.position.x, transform.position.y, 0), Quaternion.identity);
		source.PlayOneShot (hit);
		GameObject player = GameObject.Find ("Player");
		PlayerStats playerScript = player.GetComponent<PlayerStats>();
		if(playerinBounds)
		{
			playerScript.PlayerHit ();
		}

		if(enemyinBounds)
		{
			Detonate = true;
		}
		yield return new WaitForSeconds (0.5f);
		Destroy (bomb);
		yield return new WaitForSeconds (0.5f);
		Destroy (this.gameObject);
	}

	// Update is called once per frame
	void Update ()
	{
		source.volume = SettingManager.sfxChange;
		if(!doOnce)
		{
			StartCoroutine (BombDetonate ());
			doOnce = true;
		}
	}
}
