/*
 * Provides enemy helpers that work on shared protected fields. There are coroutines to stop sound
 * after a delay, to locate the player, to flash on a hit and to destroy the enemy after a delay,
 * plus a range toggle. The kill counter and combat flag are static, so every instance shares them.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ImprovedEnemy : MonoBehaviour
{
	public Transform target;
	protected bool isDead;
	public static bool inCombat;
	protected GameObject player;
	protected AudioSource source;
	public SpriteRenderer sprite;
	public static int kills;
	protected Vector3 thePlayerPosition;
	protected bool inBounds;

    public void FollowPlayer()
	{
		// Flips the flag rather than setting it, so matching enter and exit calls keep it in step
		// with the player's presence.
		inBounds = inBounds ? false : true;
	}

	public IEnumerator DelayDeath()
	{
		yield return new WaitForSeconds(1f);
		source.Stop();
	}

	public IEnumerator FindPlayer()
	{
		// The lookup runs a quarter second after the call, and target is moved to the player's
		// position once rather than tracked.
		yield return new WaitForSeconds(0.25f);
		player = GameObject.Find("Player");
		target.transform.position = player.transform.position;
	}

	public IEnumerator EnemyFlash()
	{
	 	// The sprite pulses pink, white, pink, white at 0.1 s steps, about 0.3 s in total, and
	 	// ends white.
	 	gameObject.GetComponent<SpriteRenderer>().color = new Color32(255,165,165,255);
             yield return new WaitForSeconds(.1f);
             gameObject.GetComponent<SpriteRenderer>().color = new Color32(255,255,255,255);
             yield return new WaitForSeconds(.1f);
             gameObject.GetComponent<SpriteRenderer>().color = new Color32(255,165,165,255);
             yield return new WaitForSeconds(.1f);
             gameObject.GetComponent<SpriteRenderer>().color = new Color32(255,255,255,255);
	}

	public IEnumerator DestroyEnemy()
	{
		yield return new WaitForSeconds(1f);
		// The shared combat flag is cleared one second after the call, just before this object is
		// removed.
		inCombat = false;
		Destroy(this.gameObject);
	}
}
