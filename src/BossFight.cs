/*
 * Starts the boss encounter when anything enters its trigger, showing the boss UI and music. Once
 * the linked enemy's health reaches zero, it stops the music, hides the UI, destroys cleanUp and
 * tints the key, guarded by isdead so this runs once.
 */
using UnityEngine;

public class BossFight : MonoBehaviour {

	public bool bossFight;
	public GameObject BossUI;
	public Enemy enemy;
	public GameObject cleanUp;
	public GameObject key;
	bool isdead;
	AudioSource source;
	public AudioClip boss;
	// Use this for initialization
	void Start ()
	{
		source = GetComponent<AudioSource> ();
		bossFight = true;
	}

	void OnTriggerEnter2D(Collider2D other)
	{
		BossUI.SetActive (true);
		source.Play ();
		GetComponent<BoxCollider2D>().enabled = false;
	}
	
	// Update is called once per frame
	void Update ()
	{
		source.volume = SettingManager.musicChange;

		if (enemy.health <= 0 && !isdead)
		{
			source.Stop ();
			BossUI.SetActive (false);
			Destroy(cleanUp);
			key.GetComponent<SpriteRenderer> ().color = new Color32 (255, 225, 225, 255);
			isdead = true;
		}
	}
}
