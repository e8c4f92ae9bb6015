/*
 * Marks a potion pickup as held when the player touches it, by setting the static flag for each
 * kind ticked in the Inspector; PotionGUI reads and clears those flags. Touching the player plays
 * the pickup sound, hides the sprite and disables the collider at once, then destroys the object a
 * second later. Objects tagged Sort move it between sorting orders 4 and 6 while they overlap.
 */
using System.Collections;
using UnityEngine;

public class Potion : MonoBehaviour
{
    public bool healthPotion;
    public static bool healthPotionActive;

    public bool SpeedPotion;
    public static bool SpeedPotionActive;

    public bool damagePotion;
    public static bool damagePotionActive;

    public bool ATKPotion;
    public static bool ATKPotionActive;

    public bool coinPotion;
    public static bool coinPotionActive;


    SpriteRenderer potionSprite;
    AudioSource source;
    public AudioClip collect;

    // Use this for initialization
    void Start()
    {
        potionSprite = GetComponent<SpriteRenderer>();
        source = GetComponent<AudioSource>();
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.tag == "Player")
        {
            StartCoroutine(Collect());
        }
        if(other.gameObject.tag == "Sort")
        {
            if(potionSprite != null)
            {
                potionSprite.sortingOrder = 4;
            }
        }
    }
     void OnTriggerExit2D(Collider2D other)
    {
        if (other.gameObject.tag == "Sort")
        {
            if (potionSprite != null)
            {
                potionSprite.sortingOrder = 6;
            }
        }
    }
    IEnumerator Collect()
    {
        // These checks are independent, so a pickup with several kinds ticked sets every matching
        // flag.
        if (healthPotion)
        {
            healthPotionActive = true;
        }
        if (SpeedPotion)
        {
            SpeedPotionActive = true;
        }
        if (ATKPotion)
        {
            ATKPotionActive = true;
        }
        if (coinPotion)
        {
            coinPotionActive = true;
        }
        if (damagePotion)
        {
            damagePotionActive = true;
        }
        if (source != null)
        {
            source.PlayOneShot(collect);
        }

        if (potionSprite != null) 
        {
            potionSprite.enabled = false;
        }

        // Turning off the collider stops repeat triggers during the one-second wait, which lets
        // the pickup sound play before Destroy.
        GetComponent<BoxCollider2D>().enabled = false;
        yield return new WaitForSeconds(1f);
        Destroy(gameObject);
    }

    private void Update()
    {
        source.volume = SettingManager.sfxChange;
    }
}
