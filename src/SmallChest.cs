/*
 * Opens a chest when the player touches it and, half a second later, spawns one random prefab at
 * spawn. Bronze chests open freely. Silver chests use up one key from Coin.keysCollected, or play
 * the locked sound when no key is held. isOpened lets each chest open only once.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SmallChest : MonoBehaviour
{
    Animator anim;
    bool isOpened;
    public Transform spawn;
    public GameObject[] item;
    AudioSource source;
    public AudioClip open, locked;
    public GameObject[] silverItems;
    public bool isSilver, isBronze;
    void Start()
    {        
        anim = GetComponent<Animator>();
        source = GetComponent<AudioSource>();
        GetComponent<Rigidbody2D>().mass = 50;
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        // The isOpened check stops repeat contacts from spending another key or spawning again.
        if (!isOpened && other.gameObject.tag == "Player" && !isOpened)
        {
            if (isSilver && Coin.keysCollected == 0)
            {
                source.PlayOneShot(locked);
            }
            if (isSilver && Coin.keysCollected > 0)
            {
                Coin.keysCollected -= 1;
                source.PlayOneShot(open);
                anim.SetInteger("State", 1);
                isOpened = true;
                StartCoroutine(Collect());
            }
            if (isBronze)
            {
                source.PlayOneShot(open);
                anim.SetInteger("State", 1);
                isOpened = true;
                StartCoroutine(Collect());
            }

        }

    }

    IEnumerator Collect()
    {
        yield return new WaitForSeconds(0.5f);
        // The index is drawn over the item array but also used for silverItems, so silverItems
        // needs at least as many entries as item.
        int ItemNumber = Random.Range(0, item.Length);
        if (isBronze == true)
        {
            Instantiate(item[ItemNumber], spawn.transform.position, Quaternion.identity);
        }
        if (isSilver == true)
        {
            Instantiate(silverItems[ItemNumber], spawn.transform.position, Quaternion.identity);
        }
        
    }

    

    // Update is called once per frame
    void Update()
    {
        source.volume = SettingManager.sfxChange;
        
    }


}
