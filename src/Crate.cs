/*
 * Breakable crate. Attack hits and bomb blasts lower its health and swap in a damaged sprite. At
 * zero it shows the destroyed sprite and disables its colliders. It then spawns a bomb if
 * explosive, or otherwise rolls for a coin or heart drop.
 */
using UnityEngine;
using System.Collections;

public class Crate : MonoBehaviour {

	SpriteRenderer crate;
	public bool explosive;
	public int health = 2;
	public GameObject bomb;
	public GameObject heart;
	public GameObject coin;
	public bool inBound;
	public Sprite damaged;
	public Sprite destroyed;
	bool isDestroyed;
	AudioSource source;
	public AudioClip hit;
	public AudioClip hit2;
	Animator anim;
	int luck;
	// Use this for initialization
	void Start ()
	{
		source = GetComponent<AudioSource>();
		crate = GetComponent <SpriteRenderer> ();
	}


	IEnumerator CrateEvent()
	{
		yield return new WaitForSeconds(1);
		
		
	}

	void OnTriggerEnter2D(Collider2D other)
	{

		if(other.gameObject.tag == "Attack")
		{
			CrateHit();
		}
	}

	void OnTriggerStay2D (Collider2D other)
	{
		
		// A blast counts as two hits, so a crate at the default health of 2 breaks at once.
		// Clearing the shared flag means only the first crate whose callback runs consumes it.
		if(other.gameObject.tag == "Bomb" && Bomb.Detonate)
		{
			Debug.Log ("InBlast");
			CrateHit ();
			CrateHit ();
			Bomb.Detonate = false;
		}
	}

	public void CrateHit()
	{
		if(!isDestroyed)
		{
			health-=1;
			source.PlayOneShot(hit);
			GetComponent<SpriteRenderer> ().sprite = damaged;
			if(health <= 0)
			{
				if(explosive)
				{
					 Instantiate (bomb, new Vector3(transform.position.x, transform.position.y, 0), Quaternion.identity);
				}
				// luck is 0 to 100 inclusive: 70-80 drops a coin (11 of 101 values), 81-100 a
				// heart (20 of 101), and lower values drop nothing.
				luck = Random.Range(0, 101);

				if(!explosive && luck >= 70 && luck <= 80)
				{
					Instantiate (coin, new Vector3(transform.position.x, transform.position.y, 0), Quaternion.identity);
				}

				if(!explosive && luck >= 81 && luck <= 100)
				{
					Instantiate (heart, new Vector3(transform.position.x, transform.position.y, 0), Quaternion.identity);
				}

				crate.sortingOrder = 3;
				source.PlayOneShot(hit2);
				if(GetComponent<BoxCollider2D>() != null)
				{
					GetComponent<BoxCollider2D>().enabled = false;
				}
				if(GetComponent<CircleCollider2D>() != null)
				{
					GetComponent<CircleCollider2D>().enabled = false;
				}
				GetComponent<SpriteRenderer> ().sprite = destroyed;
				isDestroyed = true;
			}
   		}
	}

	void Update ()
	{
		source.volume = SettingManager.sfxChange;
	}
}
