/*
 * Opens a door when the player enters unless Enemy.inCombat is set, in which case it plays a
 * locked sound. Leaving the trigger closes it again after half a second.
 */
using UnityEngine;
using System.Collections;

public class Doors : MonoBehaviour {
	
	public Transform tpBox;
	Animator anim;
	AudioSource source;
	public AudioClip open;
	public AudioClip locked;
	public GameObject collider;
	// Use this for initialization
	void Start ()
	{
		anim = GetComponent<Animator> ();
		source = GetComponent<AudioSource> ();
	}

	void OnTriggerEnter2D(Collider2D other)
	{
		if (other.gameObject.tag == "Player") {
				tpBox = transform.GetChild (0);
				if (tpBox != null) {
						StartCoroutine (Door ());
				}
		}
	}

	IEnumerator Door ()
	{
				if (!Enemy.inCombat) {
						anim.SetInteger ("State", 1);
						source.PlayOneShot (open);
						yield return new WaitForSeconds (0.5f);
						// The blocking collider object is disabled only after the half-second
						// opening animation.
						collider.SetActive (false);
				} else {
						source.PlayOneShot (locked);
				}
		}

		IEnumerator DoorClose ()
		{
				yield return new WaitForSeconds (0.5f);
				anim.SetInteger ("State", 0);
				collider.SetActive (true);
		}

		void OnTriggerExit2D(Collider2D other)
		{
				// This runs for any collider that leaves, not just the player.
				StartCoroutine (DoorClose ());
		}
	// Update is called once per frame
	void Update ()
	{
		source.volume = SettingManager.sfxChange;
	}
}
