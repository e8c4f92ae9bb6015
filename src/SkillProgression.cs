/*
 * Runs a level-up board where the player spends three points across five rows of stat toggles,
 * staging changes before committing them to the static stats on PlayerTopDownController. Start
 * copies the committed stats into staged fields and replays points bought on earlier visits by
 * re-checking toggles while previous is true, so the press handlers only move row pointers. Each
 * press handler stages its stat, records the toggle in lastAdded and spends a point, and Disable
 * locks every toggle once none are left. Revert unchecks the recorded toggles and calls Enable to
 * rebuild the visit's starting state. Next writes the pointers and staged values back and resets
 * the per-level counters.
 */
using UnityEngine;
using UnityEngine.UI;

public class SkillProgression : MonoBehaviour
{
    /// <summary>
    /// Points still to spend this visit. Start and Enable reset it to 3. It also indexes lastAdded
    /// as pointsLeft - 1, so lastAdded needs at least 3 slots.
    /// </summary>
    public static int pointsLeft = 3;

    /// <summary>
    /// One row of toggles per stat, unlocked in order from index 0. Disable indexes every row with
    /// the loop index over Health, so each row needs at least as many toggles as Health. lastAdded
    /// is the undo record that Revert reads.
    /// </summary>
    public Toggle[] Health, Movement, Strength, Dex, CritChance, lastAdded;

    /// <summary>
    /// Per-row pointer to the next toggle to unlock, from 0 to 4. It becomes 4 once a row's fourth
    /// toggle is taken.
    /// </summary>
    public int healthNextButton, moveNextButton, damNextButton, dexNextButton, critNextButton;

    public Text points, maxHealth;
    /// <summary>
    /// Staged value shown on the board. Like the other new* fields, it only reaches
    /// PlayerTopDownController when Next runs.
    /// </summary>
    int newMaxHealth;
    /// <summary>
    /// Points committed to this row. It is static, so it outlives this instance; Start replays it
    /// and Enable uses it as the row's starting pointer.
    /// </summary>
    public static int pointsInHealth;

    public Text MaxMovement;
    float newMovement;
    public static int pointsInMovement;

    public Text MaxDamage;
    float newDamageMin, newDamageMax;
    public static int pointsInDamage;

    public Text MaxAttack;
    float newAttack;
    public static int pointsInAttack;

    public Text MaxCrit;
    int newCrit;
    public static int pointsInCrit;

    /// <summary>
    /// Marks a replayed press. While it is true, the handlers skip the stat change, the lastAdded
    /// record and the point spend, but still lock the toggle and advance the row pointer.
    /// </summary>
    public bool previous;

    public GameObject NextButton, RevertButton, saveButton, SavedButton;
    public GameObject SkillBoard;
    public GameObject PlayerStat;
    public GameObject[] ContinueButtons;
    public GameObject TIP;

    private AudioSource source;
    public AudioClip clicked;
    public AudioClip saveSound;


    // Start is called before the first frame update
    void Start()
    {

        source = GetComponent<AudioSource>();
        pointsLeft = 3;
        points.text = "" + pointsLeft;

        // Staged values start from the committed stats, so this visit's presses build on what
        // earlier visits bought.
        newMaxHealth = PlayerTopDownController.maxHealth;
        newMovement = PlayerTopDownController.speed;

        newDamageMax = PlayerTopDownController.attackMaxDamage;
        newDamageMin = PlayerTopDownController.attackMinDamage;

        newAttack = PlayerTopDownController.coolDown;
        newCrit = PlayerTopDownController.critChance;

        // Re-checks each toggle already owned. previous is set around each assignment so that any
        // handler run by the change costs nothing.
        for(int i = 0; i < pointsInHealth; i++)
        {
            previous = true;
            Health[i].isOn = true;
            previous = false;
        }
        for(int i = 0; i < pointsInMovement; i++)
        {
            previous = true;
            Movement[i].isOn = true;
            previous = false;
        }
        for(int i = 0; i < pointsInAttack; i++)
        {
            previous = true;
            Dex[i].isOn = true;
            previous = false;
        }
        for(int i = 0; i < pointsInCrit; i++)
        {
            previous = true;
            CritChance[i].isOn = true;
            previous = false;
        }
        for(int i = 0; i < pointsInDamage; i++)
        {
            previous = true;
            Strength[i].isOn = true;
            previous = false;
        }


    }

    /// <summary>
    /// Each press handler follows the same order: play a click, stage the stat, then, while points
    /// remain, record the toggle, update the text, spend a point and move the row pointer.
    /// </summary>
    public void OnHealthPressed()
    {
        source.PlayOneShot(clicked);
        if (!previous)
        {
            newMaxHealth += 1;
        }
        

        if (pointsLeft > 0)
        {
            if (!previous)
            {
                // Slots fill from the top down. With 3 points the toggle goes to slot 2, then slot
                // 1 at 2 points, then slot 0 at 1 point.
                lastAdded[pointsLeft - 1] = Health[healthNextButton];
            }
            maxHealth.text = "" + newMaxHealth;
            if (!previous)
            {
                pointsLeft--;
            }
            points.text = "" + pointsLeft;
            // Locks the toggle just taken and unlocks the next one. With the pointer at 2, toggle
            // 2 locks, the pointer becomes 3 and toggle 3 unlocks; at 4 no toggle remains to
            // unlock.
            Health[healthNextButton].GetComponent<Toggle>().interactable = false;
            healthNextButton++;
            if (healthNextButton < 4)
            {
                Health[healthNextButton].GetComponent<Toggle>().interactable = true;
            }
            if (healthNextButton == 4)
            {
                Health[3].GetComponent<Toggle>().interactable = false;
            }
        }

        // The last point locks the whole board, leaving only Revert or Next.
        if (pointsLeft == 0)
        {
            Disable();
        }
        



    }

    public void OnMovePressed()
    {
        source.PlayOneShot(clicked);
        if (!previous)
        {
            // Each point adds 0.5 to speed; for example, 3 becomes 3.5.
            newMovement += 0.5f;
        }
       
        if (pointsLeft > 0)
        {
            if (!previous)
            {
                lastAdded[pointsLeft - 1] = Movement[moveNextButton];
            }
            MaxMovement.text = "" + newMovement;
            if (!previous)
            {
                pointsLeft--;
            }
            points.text = "" + pointsLeft;
            Movement[moveNextButton].GetComponent<Toggle>().interactable = false;
            moveNextButton++;
            if (moveNextButton < 4)
            {
                Movement[moveNextButton].GetComponent<Toggle>().interactable = true;
            }
            if (moveNextButton == 4)
            {
                Movement[3].GetComponent<Toggle>().interactable = false;
            }
        }

        if (pointsLeft == 0)
        {
            Disable();
        }

    }

    public void OnDamagePressed()
    {
        source.PlayOneShot(clicked);
        if (!previous)
        {
            // Damage rises by 2 at both ends, so a 3-5 range becomes 5-7.
            newDamageMin += 2;
        }
        
        if (!previous)
        {
            newDamageMax += 2;
        }
        if (pointsLeft > 0)
        {
            if (!previous)
            {
                lastAdded[pointsLeft - 1] = Strength[damNextButton];
            }
            MaxDamage.text = newDamageMin + "-" + newDamageMax;
            if (!previous)
            {
                pointsLeft--;
            }
            points.text = "" + pointsLeft;
            Strength[damNextButton].GetComponent<Toggle>().interactable = false;
            damNextButton++;
            if (damNextButton < 4)
            {
                Strength[damNextButton].GetComponent<Toggle>().interactable = true;
            }
            if (damNextButton == 4)
            {
                Strength[3].GetComponent<Toggle>().interactable = false;
            }
        }

        if (pointsLeft == 0)
        {
            Disable();
        }

    }

    public void OnAttackPressed()
    {
        source.PlayOneShot(clicked);
        if (!previous)
        {
            // Each point lowers the cooldown by 0.1; for example, 1.0 becomes 0.9.
            newAttack -= 0.1f;
        }
        
        if (pointsLeft > 0)
        {
            if (!previous)
            {
                lastAdded[pointsLeft - 1] = Dex[dexNextButton];
            }
            MaxAttack.text = "" + newAttack;
            if (!previous)
            {
                pointsLeft--;
            }
            points.text = "" + pointsLeft;
            Dex[dexNextButton].GetComponent<Toggle>().interactable = false;
            dexNextButton++;
            if (dexNextButton < 4)
            {
                Dex[dexNextButton].GetComponent<Toggle>().interactable = true;
            }
            if (dexNextButton == 4)
            {
                Dex[3].GetComponent<Toggle>().interactable = false;
            }
        }

        if (pointsLeft == 0)
        {
            Disable();
        }

    }
    public void OnCritPressed()
    {
        source.PlayOneShot(clicked);
        if (!previous)
        {
            // Each point adds one percentage point of crit chance.
            newCrit += 1;
        }
        
        if (pointsLeft > 0)
        {
            if (!previous)
            {
                lastAdded[pointsLeft - 1] = CritChance[critNextButton];
            }
            MaxCrit.text = "" + newCrit + "%";
            if (!previous)
            {
                pointsLeft--;
            }
            points.text = "" + pointsLeft;
            CritChance[critNextButton].GetComponent<Toggle>().interactable = false;
            critNextButton++;
            if (critNextButton < 4)
            {
                CritChance[critNextButton].GetComponent<Toggle>().interactable = true;
            }
            if (critNextButton == 4)
            {
                CritChance[3].GetComponent<Toggle>().interactable = false;
            }
        }

        if (pointsLeft == 0)
        {
            Disable();
        }

    }

    /// <summary>
    /// Locks every toggle in all five rows, using the length of Health for each row.
    /// </summary>
    private void Disable()
    {
        for (int i = 0; i < Health.Length; i++)
        {
            Health[i].GetComponent<Toggle>().interactable = false;
            Movement[i].GetComponent<Toggle>().interactable = false;
            Strength[i].GetComponent<Toggle>().interactable = false;
            CritChance[i].GetComponent<Toggle>().interactable = false;
            Dex[i].GetComponent<Toggle>().interactable = false;
        }
    }

    /// <summary>
    /// Restores the board to how it stood at the start of the visit. Row pointers go back to
    /// pointsIn*, and staged values reload from PlayerTopDownController, which Next has not yet
    /// changed. When fewer than 3 points are held, index pointsIn + 1 is also touched, so rows need
    /// four toggles. With 3 points the fourth toggle is unlocked; a full row stays as Start left it.
    /// </summary>
    private void Enable()
    {
        Debug.Log(pointsInHealth);
        // Below 3 points, the row's next toggle is unlocked and the one after it relocked, because
        // a spend this visit may have unlocked it.
        if (pointsInHealth < 3)
        {
            Health[pointsInHealth].GetComponent<Toggle>().interactable = true;
            Health[pointsInHealth + 1].GetComponent<Toggle>().interactable = false;
        }
        else if (pointsInHealth == 3)
        {
            Health[3].GetComponent<Toggle>().interactable = true;
        }

        if (pointsInMovement < 3)
        {
            Movement[pointsInMovement].GetComponent<Toggle>().interactable = true;
            Movement[pointsInMovement+1].GetComponent<Toggle>().interactable = false;
        }
        else if (pointsInMovement == 3)
        {
            Movement[3].GetComponent<Toggle>().interactable = true;
        }

        if (pointsInAttack < 3)
        {
            Dex[pointsInAttack].GetComponent<Toggle>().interactable = true;
            Dex[pointsInAttack + 1].GetComponent<Toggle>().interactable = false;
        }
        else if (pointsInAttack == 3)
        {
            Dex[3].GetComponent<Toggle>().interactable = true;
        }

        if (pointsInCrit < 3)
        {
            CritChance[pointsInCrit].GetComponent<Toggle>().interactable = true;
            CritChance[pointsInCrit + 1].GetComponent<Toggle>().interactable = false;
        }
        else if (pointsInCrit == 3)
        {
            CritChance[3].GetComponent<Toggle>().interactable = true;
        }
        if (pointsInDamage < 3)
        {
            Strength[pointsInDamage].GetComponent<Toggle>().interactable = true;
            Strength[pointsInDamage + 1].GetComponent<Toggle>().interactable = false;
        }
        else if (pointsInDamage == 3)
        {
            Strength[3].GetComponent<Toggle>().interactable = true;
        }

        pointsLeft = 3;
        points.text = "" + pointsLeft;

        healthNextButton = pointsInHealth;
        newMaxHealth = PlayerTopDownController.maxHealth;
        maxHealth.text = "" + newMaxHealth;

        moveNextButton = pointsInMovement;
        newMovement = PlayerTopDownController.speed;
        MaxMovement.text = "" + newMovement;

        dexNextButton = pointsInAttack;
        newAttack = PlayerTopDownController.coolDown;
        MaxAttack.text = "" + newAttack;

        critNextButton = pointsInCrit;
        newCrit = PlayerTopDownController.critChance;
        MaxCrit.text = "" + newCrit + "%";

        damNextButton = pointsInDamage;
        newDamageMin = PlayerTopDownController.attackMinDamage;
        newDamageMax = PlayerTopDownController.attackMaxDamage;
        MaxDamage.text = newDamageMin + "-" + newDamageMax;

    }

    /// <summary>
    /// Undoes this visit's spends. Update only makes this button interactable when pointsLeft is 0.
    /// </summary>
    public void Revert()
    {
        source.PlayOneShot(clicked);
        // Clears the three slots that the handlers fill, unchecking each recorded toggle and
        // emptying its slot.
        for(int i = 0; i < 3; i++)
        {
            if (lastAdded[i] != null)
            {
                lastAdded[i].isOn = false;
                lastAdded[i] = null;
            }
        }
        // Enable runs after the toggles change, so pointsLeft, the row pointers and the staged
        // values end up rebuilt from the committed state.
        Enable();
    }

    /// <summary>
    /// Commits the visit. It goes ahead when every point is spent or the board is already hidden;
    /// otherwise it shows TIP.
    /// </summary>
    public void Next()
    {
        if (pointsLeft == 0 || SkillBoard.activeSelf == false)
        {
            source.Stop();
            source.PlayOneShot(clicked);
            // Pointers become the committed counts that Start and Enable read on the next visit.
            pointsInHealth = healthNextButton;
            pointsInMovement = moveNextButton;
            pointsInDamage = damNextButton;
            pointsInAttack = dexNextButton;
            pointsInCrit = critNextButton;


            PlayerTopDownController.maxHealth = newMaxHealth;
            PlayerTopDownController.speed = newMovement;
            PlayerTopDownController.attackMaxDamage = newDamageMax;
            PlayerTopDownController.attackMinDamage = newDamageMin;
            PlayerTopDownController.coolDown = newAttack;
            PlayerTopDownController.critChance = newCrit;

            NextButton.SetActive(false);
            SkillBoard.SetActive(false);
            PlayerStat.SetActive(false);
            ContinueButtons[0].SetActive(true);
            ContinueButtons[1].SetActive(true);
            ContinueButtons[2].SetActive(true);

            // Clears the per-level counters for the next level.
            PlayerStats.levelTime = 0;
            PlayerStats.minutes = 0;
            Enemy.kills = 0;
            Coin.totalCollected = 0;

        }
        else
        {
            TIP.SetActive(true);
        }
    }

    /// <summary>
    /// Plays the save sound, locks the save button so it cannot be pressed again, and shows the
    /// saved indicator.
    /// </summary>
    public void Saved()
    {
        source.Stop();
        source.PlayOneShot(saveSound);
        saveButton.GetComponent<Button>().interactable = false;
        SavedButton.SetActive(true);
    }

    // Update is called once per frame
    void Update()
    {
        source.volume = SettingManager.sfxChange;
        // Keeps Revert usable only while no points are left to spend.
        if (pointsLeft == 0)
        {
            RevertButton.GetComponent<Button>().interactable = true;
        }
        else
        {
            RevertButton.GetComponent<Button>().interactable = false;
        }
    }
}
