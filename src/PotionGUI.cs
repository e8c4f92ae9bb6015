using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows the held potion and applies its effect when Q is held. One effect timer covers all
/// potions.
/// </summary>
public class PotionGUI : MonoBehaviour {

    Animator anim;
    public GameObject potionEfectTransition;

    public Image potionEffectImage;
    public Text potionEffectText;
    public Sprite[] potionGUI;
    public Sprite potionEmpty;
    public AudioClip emptySound;
    public AudioClip chugSound;

    private bool potionActivated = false;

    public bool chugsound = false;

    //Increased speed, damage, and attack Speed
    private float speedInc = 2.0f;
    private float damageInc = 8.0f;
    /// <summary>
    /// Subtracted from the swing cooldown, for example 0.75 down to 0.45.
    /// </summary>
    private float cooldownInc = 0.3f;
    /// <summary>
    /// The timed potions drunk for the running effect, so only these are reversed when it ends.
    /// </summary>
    private bool speedDrunk, damageDrunk, attackSpeedDrunk;

    //Time until the potion effect is over.
    private float timeTilOver = 10.0f;
    /// <summary>
    /// Holds the full duration so the countdown can be restored after each effect.
    /// </summary>
    private float timeTilOverTemp;

    public static int newRandom;

    //coin prefab, needed for the coin potion
    public GameObject coin;
    public GameObject player;
    public GameObject bomb;
    public GameObject dimVision;

    public bool empty;
    public bool faded;

    AudioSource source;

    public static bool hasPotion;
	// Use this for initialization
	void Start () {
        anim = potionEfectTransition.GetComponent<Animator>();
        timeTilOverTemp = timeTilOver;
        player = GameObject.Find("Player");
        source = GetComponent<AudioSource>();
    }

    void Update()
    {
        // Each flag writes text and icon in turn, so when several are set the last branch here
        // wins.
        source.volume = SettingManager.sfxChange;
        //Speed potion aqcuired
        if (Potion.SpeedPotionActive)
        {
            potionEffectText.text = "INCREASED SPEED";
            potionEffectImage.sprite = potionGUI[0];
            hasPotion = true;
        }
        //Damage potion aqcuired
        if (Potion.damagePotionActive)
        {
            potionEffectText.text = "INCREASED DAMAGE";
            potionEffectImage.sprite = potionGUI[1];
            hasPotion = true;
        }
        //Atk speed potion aqcuired
        if (Potion.ATKPotionActive)
        {
            potionEffectText.text = "INCREASED ATK SPEED";
            potionEffectImage.sprite = potionGUI[2];
            hasPotion = true;
        }
        //Heath Potion Acquired
        if (Potion.healthPotionActive)
        {
            potionEffectText.text = "MAX HEALTH";
            potionEffectImage.sprite = potionGUI[3];
            hasPotion = true;
        }
        //Coin Potion Acquired
        if (Potion.coinPotionActive)
        {
            potionEffectText.text = "RAIN COINS!";
            potionEffectImage.sprite = potionGUI[4];
            hasPotion = true;
        }
        
        
    }
    private void FixedUpdate()
    {


        // On death the held potion and empty state are cleared; static flags are not.
        if (PlayerStats.isDead)
        {
            empty = false;
            hasPotion = false;
        }


        if (Input.GetKeyDown(KeyCode.Q) && !hasPotion)
        {
            source.PlayOneShot(emptySound);
        }

        //Press the Q button!
        if (Input.GetKey(KeyCode.Q) && !faded)
        {
            anim.SetInteger("State", 1);
            //If there is a speed potion present.
            if (Potion.SpeedPotionActive)
            {
                potionEffectText.text = "INCREASED SPEED";
                if (!chugsound) { source.PlayOneShot(chugSound); }
                chugsound = true;
                empty = true;
                SpeedUp();
                faded = true;
            }

            //If there is a damage potion present.
            if (Potion.damagePotionActive)
            {
                potionEffectText.text = "INCREASED DAMAGE";
                if(!chugsound) { source.PlayOneShot(chugSound); }
                chugsound = true;
                empty = true;
                DamageUp();
                faded = true;
            }

            //If there is a crit(attack speed) potion present.
            if (Potion.ATKPotionActive)
            {
                potionEffectText.text = "INCREASED ATK SPEED";
                if (!chugsound) { source.PlayOneShot(chugSound); }
                chugsound = true;
                empty = true;
                AttackSpeedUp();
                faded = true;
            }

            //If there is a health potion present.
            if (Potion.healthPotionActive)
            {
                // Health and coin potions clear their own flags at once, so they do not rely on
                // faded.
                potionEffectText.text = "MAX HEALTH";
                potionEffectImage.sprite = potionGUI[3];
                source.PlayOneShot(chugSound);
                empty = true;
                MaxHealth();
                Potion.healthPotionActive = false;
            }


            if (Potion.coinPotionActive)
            {
                potionEffectText.text = "RAIN COINS!";
                if (!chugsound) { source.PlayOneShot(chugSound); }
                chugsound = true;
                empty = true;
                CoinSpawn();
                Potion.coinPotionActive = false;
            }

            // Plays the short press animation only with nothing to drink.
            if(!hasPotion&&!potionActivated)
            {
                StartCoroutine(onPress());
            }
        }

        if (!hasPotion&&empty)
        {
            potionEffectImage.sprite = potionEmpty;
        }
        
        //Potion effect active
        if (potionActivated)
        {
            //Count down until the potion effect is over
            timeTilOver -= Time.deltaTime;
            // All timed effects end together and each drunk one is reversed by the same amount, so
            // base stats come back exactly. One picked up while they ran stays held.
            if (timeTilOver <= 0)
            {
                if (speedDrunk) { SpeedDown();faded = false; Potion.SpeedPotionActive = false; speedDrunk = false; }
                if (attackSpeedDrunk) { AttackSpeedDown();faded = false; Potion.ATKPotionActive = false; attackSpeedDrunk = false; }
                if (damageDrunk) { DamageDown();faded = false; Potion.damagePotionActive = false; damageDrunk = false; }
                anim.SetInteger("State", 0);
                StartCoroutine(onRelease());
                empty = true;             
                potionActivated = false;
                chugsound = false;
                hasPotion = false;
                // Restores the full 10 seconds, which health and coin potions shorten to 0.1.
                timeTilOver = timeTilOverTemp;
            }
        }
    }



    //Potion animation
    IEnumerator onPress()
    {
        yield return new WaitForSeconds(1f);
        anim.SetInteger("State", 0);
    }
    IEnumerator onRelease()
    {
        yield return new WaitForSeconds(1.5f);
        potionEffectText.text = "EMPTY";
        
        
    }


    //Do the magic
    //SpeedPotion
    public void SpeedUp()
    {
        PlayerTopDownController.speed += speedInc;
        speedDrunk = true;
        potionActivated = true;
    }
    public void SpeedDown()
    {
        PlayerTopDownController.speed -= speedInc;
    }

    //DamagePotion
    public void DamageUp()
    {
        PlayerTopDownController.attackMaxDamage += damageInc;
        damageDrunk = true;
        hasPotion = false;
        potionActivated = true;
    }
    public void DamageDown()
    {
        PlayerTopDownController.attackMaxDamage -= damageInc;  
    }

    //CritPotion(Attack speed)
    public void AttackSpeedDown()
    {
        PlayerTopDownController.coolDown += cooldownInc;
    }
    public void AttackSpeedUp()
    {
        PlayerTopDownController.coolDown -= cooldownInc;
        attackSpeedDrunk = true;
        hasPotion = false;
        potionActivated = true;
    }

    //Health potion
    public void MaxHealth()
    {
        // Health counts from zero, so full health is maxHealth - 1, as Coin caps it.
        PlayerStats.Health = PlayerTopDownController.maxHealth - 1;
        // A short timer that ends the potion state almost at once through the shared expiry path,
        // unless a timed effect drunk before or with it runs on its own timer.
        if (!potionActivated) { timeTilOver = 0.1f; }
        hasPotion = false;
        potionActivated = true;
    }

    //Coin potion
    public void CoinSpawn()
    {
        if (!potionActivated) { timeTilOver = 0.1f; }
        // 20 coins in a 3 by 5 unit box around the player.
        for (int i = 0; i < 20; i++)
        {
            Instantiate(coin, new Vector3(player.transform.position.x + UnityEngine.Random.Range(-1.5f, 1.5f), player.transform.position.y + UnityEngine.Random.Range(-2.5f, 2.5f), 0), Quaternion.identity);
        }
        hasPotion = false;
        potionActivated = true;
    }

}
