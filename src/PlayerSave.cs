/*
 * Moves player progress between static fields in several game classes and one JSON file in
 * Application.persistentDataPath. NewGame resets those statics to starting values. SaveGame copies
 * them into playerData and writes the file; SaveFailedGame does the same after resetting health,
 * arrows, coins and keys. LoadGame reads the file and copies every value back. The static hasSaved
 * mirrors the stored flag, and MainMenu uses it to enable its load button. Each write replaces the
 * whole file.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.IO;


[System.Serializable]
public class PlayerSave : MonoBehaviour {

    public PersistantPlayerData playerData;
    /// <summary>
    /// Static, so it keeps its value across scenes until the next save, load or new game.
    /// </summary>
    public static bool hasSaved; 

    void OnEnable()
    {
    }

    public void NewGame()
    {
        // With false stored, the next main menu Awake reads false back and keeps the load button
        // disabled.
        hasSaved = false;
        playerData.hasSaved = hasSaved;

        PlayerStats.Health = 2;
        PlayerTopDownController.speed = 4;
        PlayerTopDownController.maxHealth = 6; 
        PlayerTopDownController.critChance = 5;
        PlayerTopDownController.coolDown = 0.7f;
        PlayerTopDownController.attackMaxDamage = 6;
        PlayerTopDownController.attackMinDamage = 3;
        PlayerTopDownController.arrowAmount = 10;
        Coin.collected = 0; 
        LevelUp.playerLevel = 1; 
        Coin.keysCollected = 0;
        LevelUp.currentXP = 0;
        PlayerGenerator.DungeonLevel = 1;
        SkillProgression.pointsInHealth = 0;
        SkillProgression.pointsInMovement = 0;
        SkillProgression.pointsInDamage = 0;
        SkillProgression.pointsInAttack = 0;
        SkillProgression.pointsInCrit = 0;

        // Apart from hasSaved, playerData is written as it stands, not from the reset values
        // above; ToJson's true argument gives indented output.
        string json = JsonUtility.ToJson(playerData, true);
        File.WriteAllText(Application.persistentDataPath + "/PlayerData.json", json);
    } 

    public void SaveGame()
    {
        hasSaved = true;
        playerData.hasSaved = hasSaved;
        playerData.health = PlayerStats.Health;
        playerData.movementSpeed = PlayerTopDownController.speed;
        playerData.maxHealth = PlayerTopDownController.maxHealth; 
        playerData.critPercentage = PlayerTopDownController.critChance;
        playerData.attackSpeed = PlayerTopDownController.coolDown;
        playerData.MaxDamage = PlayerTopDownController.attackMaxDamage;
        playerData.MinDamage = PlayerTopDownController.attackMinDamage;
        playerData.currentArrows = PlayerTopDownController.arrowAmount;
        playerData.CurrentCoins = Coin.collected;
        playerData.playerLevel = LevelUp.playerLevel; 
        playerData.currentKeys = Coin.keysCollected;
        playerData.currentXP = LevelUp.currentXP;
        playerData.dungeonLevel = PlayerGenerator.DungeonLevel;
        playerData.PointsInHealth = SkillProgression.pointsInHealth;
        playerData.PointsInMovement = SkillProgression.pointsInMovement;
        playerData.PointsInDamage = SkillProgression.pointsInDamage;
        playerData.PointsInAttackSpeed = SkillProgression.pointsInAttack;
        playerData.PointsInCritChance = SkillProgression.pointsInCrit;

        string json = JsonUtility.ToJson(playerData, true);
        File.WriteAllText(Application.persistentDataPath + "/PlayerData.json", json);
    }
    public void SaveFailedGame()
    {
        hasSaved = true;
        playerData.hasSaved = hasSaved;
        // Each chained assignment resets the static and stores the same value. For example, 7
        // coins, 2 keys and 3 arrows become 0, 0 and 10 in both places, while level, XP, stats and
        // skill points carry over.
        playerData.health = PlayerStats.Health = 2;
        playerData.movementSpeed = PlayerTopDownController.speed;
        playerData.maxHealth = PlayerTopDownController.maxHealth;
        playerData.critPercentage = PlayerTopDownController.critChance;
        playerData.attackSpeed = PlayerTopDownController.coolDown;
        playerData.MaxDamage = PlayerTopDownController.attackMaxDamage;
        playerData.MinDamage = PlayerTopDownController.attackMinDamage;
        playerData.currentArrows = PlayerTopDownController.arrowAmount = 10;
        playerData.CurrentCoins = Coin.collected = 0;
        playerData.playerLevel = LevelUp.playerLevel;
        playerData.currentKeys = Coin.keysCollected = 0;
        playerData.currentXP = LevelUp.currentXP;
        playerData.dungeonLevel = PlayerGenerator.DungeonLevel;
        playerData.PointsInHealth = SkillProgression.pointsInHealth;
        playerData.PointsInMovement = SkillProgression.pointsInMovement;
        playerData.PointsInDamage = SkillProgression.pointsInDamage;
        playerData.PointsInAttackSpeed = SkillProgression.pointsInAttack;
        playerData.PointsInCritChance = SkillProgression.pointsInCrit;

        string json = JsonUtility.ToJson(playerData, true);
        File.WriteAllText(Application.persistentDataPath + "/PlayerData.json", json);
    }

    /// <summary>
    /// File.ReadAllText throws when the file is missing, so the save must exist; MainMenu.Awake
    /// checks with File.Exists first. attackSpeed fills coolDown, and PointsInAttackSpeed fills
    /// pointsInAttack.
    /// </summary>
    public void LoadGame()
    {
        playerData = JsonUtility.FromJson<PersistantPlayerData>(File.ReadAllText(Application.persistentDataPath + "/PlayerData.json"));
        hasSaved = playerData.hasSaved; 
        PlayerStats.Health = playerData.health;
        PlayerTopDownController.speed = playerData.movementSpeed;
        PlayerTopDownController.maxHealth = playerData.maxHealth;
        PlayerTopDownController.critChance = playerData.critPercentage;
        PlayerTopDownController.attackMaxDamage = playerData.MaxDamage;
        PlayerTopDownController.attackMinDamage = playerData.MinDamage;
        PlayerTopDownController.coolDown = playerData.attackSpeed;
        PlayerTopDownController.arrowAmount = playerData.currentArrows;
        Coin.collected = playerData.CurrentCoins;
        LevelUp.playerLevel = playerData.playerLevel;
        Coin.keysCollected = playerData.currentKeys;
        LevelUp.currentXP = playerData.currentXP;
        PlayerGenerator.DungeonLevel = playerData.dungeonLevel;
        SkillProgression.pointsInHealth = playerData.PointsInHealth;
        SkillProgression.pointsInMovement = playerData.PointsInMovement;
        SkillProgression.pointsInDamage = playerData.PointsInDamage;
        SkillProgression.pointsInAttack = playerData.PointsInAttackSpeed;
        SkillProgression.pointsInCrit = playerData.PointsInCritChance;
    }

    void Start ()
    {
        // Start runs after every Awake in the scene, so a playerData loaded during MainMenu.Awake
        // is replaced here by a new default object; the statics it filled keep their values.
        playerData = new PersistantPlayerData(); 
	}

    void Update ()
    {
	
	}
}
