using UnityEngine;
using UnityEngine.UI;

public class loadStats : MonoBehaviour
{
    public Text Level;
    public Text DungeonsComplete;
    public Text Health;
    public Text Arrows;
    public Text Coins;
    public Text Keys;


    // Start is called before the first frame update
    void Start()
    {
        // Values are read once at Start. They do not update while this screen is shown.
        Level.text = "LEVEL:" + LevelUp.playerLevel;
        // DungeonLevel counts the dungeon in progress, so completed is one less. For example,
        // level 4 shows 3.
        DungeonsComplete.text = "DUNGEONS COMPLETE:" + (PlayerGenerator.DungeonLevel - 1);
        Health.text = "HEALTH:" + PlayerStats.Health;
        Arrows.text = "ARROWS:" + PlayerTopDownController.arrowAmount;
        Coins.text = "COINS:" + Coin.collected;
        Keys.text = "KEYS:" + Coin.keysCollected;

    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
