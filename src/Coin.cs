/*
 * Handles every pickup type through flags. Touching the player either buys a shop item when enough
 * coins are held or collects a free item, and Collect applies each set flag's effect to shared
 * static counters before removing the object. The statics hold the coins, total, keys and
 * level-complete state that other scripts, such as the UI counters, read.
 */
using UnityEngine;
using System.Collections;

public class Coin : MonoBehaviour
{
		public bool shop;
		public int cost;
		public bool health;
		public bool ammo;
		public bool coin;
		public bool key;
		public bool levelKey;
		SpriteRenderer coinSprite;
		AudioSource source;
		public AudioClip collect;
		public static int collected = 0;
		public static int totalCollected;
		public static int keysCollected;
		public static bool levelComplete;

	// Use this for initialization
	void Start ()
	{
		coinSprite = GetComponent <SpriteRenderer> ();
		source = GetComponent<AudioSource> ();
	}

	void OnTriggerEnter2D (Collider2D other)
	{
			if (other.gameObject.tag == "Bounds" || other.gameObject.tag == "FireBounds") {
					Debug.Log ("Hello");
			}

			if (other.gameObject.tag == "Player") {
				  // Each shop flag is checked on its own and subtracts cost when the balance
				  // covers it; non-shop items are collected for free.
				  if (shop && ammo && collected >= cost) 
				  {
			        collected-=cost;		
				    StartCoroutine (Collect ());
				  }    

				  if (shop && health && collected >= cost) 
				  {
					collected -= cost;
					StartCoroutine (Collect ());
				  }
				  if (shop && key && collected >= cost) {
						collected -= cost;
						StartCoroutine (Collect ());
				  }
				
			      if(!shop)
			      {
				     StartCoroutine (Collect());
				  }
			}

			if (other.gameObject.tag == "Sort" && coinSprite != null) 
			{
				coinSprite.sortingOrder = 4;
			}
	}
        IEnumerator Collect()
		{
			if(ammo == true)
			{
				PlayerTopDownController.arrowAmount+=10;
			}

			if(health == true)
			{
				  GameObject player = GameObject.Find ("Player");
				  PlayerStats playerScript = player.GetComponent <PlayerStats> ();
				  // Health rises only while it is below maxHealth - 1; with a maximum of 10, 8
				  // becomes 9 but 9 stays 9.
				  if (PlayerStats.Health < PlayerTopDownController.maxHealth - 1) {
						PlayerStats.Health += 1;
				  }
			}
			
			if(coin == true)
			{
				collected+=1;
				totalCollected+=1;
			}

			if(levelKey == true)
			{
				levelComplete = true;
			}
			
			if(key == true)
			{
				keysCollected+=1;
			}

			if(source != null)
			{
				source.PlayOneShot(collect);
			}

			if(coinSprite != null)
			{
				coinSprite.enabled = false;
			}

			// Hiding the sprite and disabling the collider stop repeat pickups, and the one-second
			// wait lets the sound play before the object is destroyed.
			GetComponent<BoxCollider2D> ().enabled = false;

		yield return new WaitForSeconds(1);
			Destroy(this.gameObject);
		}

	void OnTriggerExit2D (Collider2D other)
	{
		if (other.gameObject.tag == "Sort" && coinSprite != null) {
			coinSprite.sortingOrder = 6;
		}

	}

		// Update is called once per frame
		void Update ()
		{
		source.volume = SettingManager.sfxChange;
		}
}
