/*
 * Field holder that PlayerSave converts to and from the JSON save; each field mirrors a static
 * stat, with attackSpeed holding the attack cooldown and PointsInAttackSpeed the attack skill
 * points.
 */
using UnityEngine;



public class PersistantPlayerData
{
    public int health;
    public int maxHealth;
    public int playerLevel; 
    public int dungeonLevel; 
    public float currentXP; 
    public int currentArrows;
    public int CurrentCoins;
    public int currentKeys;
    public int currentPotion; 
    public float movementSpeed;
    public int critPercentage;
    public float attackSpeed;
    public float MaxDamage;
    public float MinDamage;
    public int PointsInHealth;
    public int PointsInMovement;
    public int PointsInDamage;
    public int PointsInAttackSpeed;
    public int PointsInCritChance;
    public bool hasSaved; 
}
