/*
 * Swaps the sprite and plays a sound when the player enters, pausing the Animator so the new
 * sprite stays visible, and resumes animation when the player leaves.
 */
using UnityEngine;

public class DialogueChange : MonoBehaviour {

	public Sprite change;
	Animator anim;
	AudioSource source;
	public AudioClip hit;
	// Use this for initialization
	void Start ()
	{
		anim = GetComponent<Animator> ();
		source = GetComponent<AudioSource> ();
	}

	void OnTriggerEnter2D(Collider2D other)
	{
		if(other.gameObject.tag == "Player")
		{
			GetComponent<Animator> ().enabled = false;
			source.PlayOneShot(hit);
			GetComponent <SpriteRenderer>().sprite = change;
		}
	}

	void OnTriggerExit2D(Collider2D other)
	{
		if(other.gameObject.tag == "Player")
		{
			GetComponent<Animator> ().enabled = true;
		}
	}
	// Update is called once per frame
	void Update ()
	{
		// The Animator reference is fetched again here if it is still null.
		if(anim == null)
		{
			anim = GetComponent<Animator> ();
		}
		source.volume = SettingManager.sfxChange;
	}
}
