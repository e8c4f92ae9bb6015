/*
 * Sells a random potion for 10 coins when the player touches the chest, or else shows a tooltip
 * and plays a locked sound. It opens at most once, and a Sort-tagged collider lowers its sorting
 * order while overlapping.
 */
using UnityEngine;
using System.Collections;

public class Chest : MonoBehaviour {

	Animator anim;
	bool isOpened;
	public Sprite[] Items;
	public GameObject[] potion;
	public GameObject spawner;
	PlayerStats playerScript;
	public GameObject toolTip;
	AudioSource source;
	public AudioClip open;
	public AudioClip lockedSound;
	SpriteRenderer chestSprite;
	// Use this for initialization
	void Start()
	{
		chestSprite = GetComponent <SpriteRenderer> ();
		anim = GetComponent <Animator> ();
		source = GetComponent<AudioSource>();
	}

	void OnTriggerEnter2D(Collider2D other) 
	{
		if(other.gameObject.tag == "Sort")
		{
			chestSprite.sortingOrder = 3;
		}
		// With 10 or more coins the chest opens and the tooltip is hidden; with fewer it stays
		// closed and the else branch shows the tooltip.
		if(isOpened == false && Coin.collected >= 10 && other.gameObject.tag == "Player")
		{
			Coin.collected -= 10;
			toolTip.SetActive (false);
			source.PlayOneShot(open);
			anim.SetInteger ("State", 1);
			isOpened = true;
			StartCoroutine (Collect ());
		}
		else if (isOpened == false && other.gameObject.tag == "Player")
		{
			toolTip.SetActive(true);
			source.PlayOneShot(lockedSound);
		}
	}

	IEnumerator Collect()
	{
		yield return new WaitForSeconds(0.5f);
		// Random.Range with ints excludes the upper bound, so any index from 0 to Length-1 can be
		// picked.
		Instantiate (potion[Random.Range (0, potion.Length)], new Vector3(spawner.transform.position.x, spawner.transform.position.y, 0), Quaternion.identity);

	}

	void OnTriggerExit2D (Collider2D other)
	{
		if (other.gameObject.tag == "Sort") {
			chestSprite.sortingOrder = 6;
		}
		
	}
	// Update is called once per frame
	void Update()
	{
		source.volume = SettingManager.sfxChange;
	}
}
