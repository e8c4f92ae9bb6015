/*
 * Passes the player's entry into and exit from this trigger on to the linked enemy's FollowPlayer,
 * once per crossing.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class InBounds : MonoBehaviour
{
	public Enemy enemy;
    void Start()
    {
        
    }

	void OnTriggerExit2D(Collider2D other)
	{
		if(other.gameObject.tag == "Player")
		{
			enemy.FollowPlayer();
		}
	}

	void OnTriggerEnter2D(Collider2D other)
	{
		if(other.gameObject.tag == "Player")
		{
			// On entry the call is deferred by a tiny wait, which resumes on a later frame, while
			// exit calls at once.
			StartCoroutine(Wait());
		}
	}
    // Update is called once per frame
    void Update()
    {
        
    }

	IEnumerator Wait()
	{
		yield return new WaitForSeconds(0.001f);
		enemy.FollowPlayer();
	}
}
