/*
 * Hurts the player on contact and runs a short spike animation with a sound. On each Player-tagged
 * trigger it calls PlayerHit on the object named Player. It raises the spikes' sorting order when
 * PlayerStats.Health then reads -1.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Spikes : MonoBehaviour
{
    Animator anim;
    SpriteRenderer spikes;
    AudioSource source;
    public AudioClip spikeSound;
    // Start is called before the first frame update
    void Start()
    {
        anim = GetComponent<Animator>();
        spikes = GetComponent<SpriteRenderer>();
        source = GetComponent<AudioSource>();
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.tag == "Player")
        {
            StartCoroutine(SpikeAnim());
            // The player is found by name rather than through the colliding object, so it needs an
            // object named Player with PlayerStats.
            GameObject player = GameObject.Find("Player");
            PlayerStats stats = player.GetComponent<PlayerStats>();
            stats.PlayerHit();
            if (PlayerStats.Health == -1)
            {
                spikes.sortingOrder = 2;
            }
        }
    }

    /// <summary>
    /// Holds animator State 1 for 0.3 seconds while the sound plays, then returns to 0.
    /// </summary>
    IEnumerator SpikeAnim()
    {

        anim.SetInteger("State", 1);
        source.PlayOneShot(spikeSound);
        yield return new WaitForSeconds(0.3f);
        anim.SetInteger("State", 0);

    }

    // Update is called once per frame
    void Update()
    {
        source.volume = SettingManager.sfxChange;
        
    }
}
