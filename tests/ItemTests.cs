/*
 * Tests pickups, shop items, magnets, chests, crates and potions against the game's static
 * counters. Each object is built with the GameTest helpers and driven with trigger messages and
 * Host frames. Because every test starts from the reset statics, the expected numbers are
 * absolute. For example, health rises from its starting 2 to 3 after one health pickup. Pickup
 * sets which kind an item is and turns a non-negative cost into a shop price. The potion tests
 * share Gui, which wires a PotionGUI, and Drink, which presses q once.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Scenes;

public class ItemTests : GameTest
{
    /// <summary>
    /// The flags choose what the pickup gives. The cost defaults to -1, which leaves shop false.
    /// Any cost of 0 or more, including 0, makes the pickup a shop item at that price.
    /// </summary>
    static Coin Pickup(bool coin = false, bool ammo = false, bool health = false, bool key = false, int cost = -1)
    {
        var pickup = Thing<Coin>();
        (pickup.coin, pickup.ammo, pickup.health, pickup.key, pickup.shop, pickup.cost) = (coin, ammo, health, key, cost >= 0, cost);
        return pickup;
    }

    [Fact]
    public void PickupsAddToTheCountsTheHudShows()
    {
        GameObject player = StartLevel();
        // BombText is added by hand so that all four HUD labels can be read. The other three must
        // already be in the level scene, because Find looks them up by name.
        Label("BombText", typeof(BombText));
        Coin[] pickups = { Pickup(coin: true), Pickup(ammo: true), Pickup(health: true), Pickup(key: true) };
        Host.Frame();
        foreach (Coin pickup in pickups) Enter(pickup, player);
        Host.Frame();
        // From the reset statics, one pickup of each kind gives these counts. Coins and total
        // coins go from 0 to 1, arrows reach 30, health goes from 2 to 3 and keys go to 1.
        Assert.Equal(new object[] { 1, 1, 30, 3, 1 }, new object[] { Coin.collected, Coin.totalCollected,
            PlayerTopDownController.arrowAmount, PlayerStats.Health, Coin.keysCollected });
        // After the second frame the HUD texts follow the same counters. BombText shows the health
        // value of 3, not a bomb count.
        Assert.Equal("1 30 1 3", string.Join(" ", new[] { "CoinText", "ArrowText", "KeyText", "BombText" }.Select(n => Find<Text>(n).text)));
        // A collected pickup is hidden and stops colliding at once. Within the next second the
        // object itself is destroyed.
        Assert.False(pickups[0].GetComponent<SpriteRenderer>().enabled || pickups[0].GetComponent<BoxCollider2D>().enabled);
        Host.Seconds(1);
        Assert.True(pickups.All(p => p == null));
    }

    [Fact]
    public void ShopItemsSellOnlyWhenTheCoinsCoverTheCostAndHealthIsCapped()
    {
        GameObject player = StartLevel();
        // The player holds 4 coins. The heart at 5 is refused. The ammo at 4 is bought, leaving 0
        // coins. The key at 4 is then refused because the coins are spent. The free item has no
        // kind flag, so it gives nothing.
        Coin heart = Pickup(health: true, cost: 5), ammo = Pickup(ammo: true, cost: 4), key = Pickup(key: true, cost: 4), nothing = Pickup(cost: 0);
        Coin.collected = 4;
        Host.Frame();
        foreach (Coin item in new[] { heart, ammo, key, nothing }) Enter(item, player);
        Assert.Equal(new object[] { 0, 30, 0, 2 }, new object[] { Coin.collected, PlayerTopDownController.arrowAmount, Coin.keysCollected, PlayerStats.Health });
        // Refused items, and the empty free one, keep their colliders enabled, so they can still
        // be touched again.
        Assert.True(heart.GetComponent<BoxCollider2D>().enabled && key.GetComponent<BoxCollider2D>().enabled && nothing.GetComponent<BoxCollider2D>().enabled);
        // Health is held at maxHealth - 1 at most. A heart bought at that value still takes all 5
        // coins but leaves health unchanged.
        PlayerStats.Health = PlayerTopDownController.maxHealth - 1;
        Coin.collected = 5;
        Enter(heart, player);
        Assert.Equal(0, Coin.collected);
        Assert.Equal(PlayerTopDownController.maxHealth - 1, PlayerStats.Health);
    }

    [Fact]
    public void MagnetPullsItsPickupWhileThePlayerIsInRange()
    {
        GameObject player = StartLevel();
        // The coin starts at x 1 and y 2.2. The magnet child's parent field points back at the
        // coin, so the pull moves the coin rather than the magnet.
        var coin = Thing<Coin>("Untagged", 1, 2.2f);
        var pull = Child(coin.gameObject, "Magnet", typeof(magnet)).GetComponent<magnet>();
        pull.parent = coin.gameObject;
        Host.Frame();
        Enter(pull, player);
        Host.Seconds(0.5f);
        // Half a second of pull moves the coin from x 1 to 0.6. After Exit a further half second
        // leaves it there, so the pull only acts while the player is inside the trigger.
        Assert.Equal(0.6f, coin.transform.position.x, 3);
        Exit(pull, player);
        Host.Seconds(0.5f);
        Assert.Equal(0.6f, coin.transform.position.x, 3);
    }

    [Fact]
    public void ChestOpensOnceForTenCoinsAndDropsAPotion()
    {
        GameObject player = StartLevel();
        // The level scene already contains a cloned Chest.
        var chest = Find<Chest>("Chest(Clone)");
        // With 9 coins the chest stays shut and shows its tooltip. With 12 it takes 10, and the
        // repeated Enter takes nothing more, leaving 2.
        Coin.collected = 9;
        Enter(chest, player);
        Assert.True(chest.toolTip.activeSelf);
        Coin.collected = 12;
        Enter(chest, player);
        Enter(chest, player);
        Assert.Equal(2, Coin.collected);
        Assert.False(chest.toolTip.activeSelf);
        // The potion appears after a delay, so half a second passes before exactly one clone is
        // counted.
        Host.Seconds(0.5f);
        Assert.Single(Host.Objects("Potion(Clone)"));
    }

    [Fact]
    public void BronzeChestOpensFreelyAndSilverTakesAKeyOnce()
    {
        // Builds one bronze and one silver SmallChest. Each spawns at its own transform from a
        // named prefab, so its drops can be counted by clone name.
        var chests = new[] { false, true }.Select(silver =>
        {
            var chest = Thing<SmallChest>();
            chest.gameObject.AddComponent<Rigidbody2D>();
            (chest.isSilver, chest.isBronze, chest.spawn) = (silver, !silver, chest.transform);
            chest.item = new[] { Host.Prefab("Bronze") };
            chest.silverItems = new[] { Host.Prefab("Silver") };
            return chest;
        }).ToArray();
        // A bare object tagged Player is enough here; no level scene is loaded.
        GameObject player = Tagged("Player");
        Host.Frame();
        Enter(chests[0], player);
        Enter(chests[1], player);
        // The silver chest was first entered with no keys. It is then entered twice with 2 keys,
        // yet it spends only one key and drops only one item.
        Coin.keysCollected = 2;
        Enter(chests[1], player);
        Enter(chests[1], player);
        Host.Seconds(0.5f);
        Assert.Single(Host.Objects("Bronze(Clone)"));
        Assert.Single(Host.Objects("Silver(Clone)"));
        Assert.Equal(1, Coin.keysCollected);
        // The silver chest plays its locked clip on the keyless visit and its open clip once, in
        // that order. The second visit with keys plays nothing.
        Assert.Equal(new[] { chests[1].locked, chests[1].open }, Played(chests[1]));
    }

    [Fact]
    public void AnExplosiveCrateLeavesABombThatBreaksACrateAndHurtsThePlayer()
    {
        GameObject player = StartLevel();
        // The explosive crate clones this bomb prefab, and the bomb in turn spawns the Explosion
        // prefab.
        var bomb = Scenes.Prefab<Bomb>("Bomb", typeof(CircleCollider2D));
        bomb.explode = Host.Prefab("Explosion");
        bomb.tag = "Bomb";
        var barrel = Thing<Crate>("Crate");
        (barrel.explosive, barrel.bomb, barrel.destroyed) = (true, bomb.gameObject, new Sprite());
        // This plain crate is for the blast to break. The Despawn, set to 0.1 seconds, is expected
        // to be gone by the end.
        var crate = Thing<Crate>("Crate");
        var timed = Thing<Despawn>();
        timed.despawn = 0.1f;
        Host.Frame();
        // The first hit leaves the barrel standing and clones no bomb. The second hit breaks it,
        // disables its collider, swaps in the destroyed sprite and clones the bomb.
        barrel.CrateHit();
        Assert.Null(GameObject.Find("Bomb(Clone)"));
        barrel.CrateHit();
        Assert.False(barrel.GetComponent<BoxCollider2D>().enabled);
        Assert.Same(barrel.destroyed, barrel.GetComponent<SpriteRenderer>().sprite);
        bomb = Find<Bomb>("Bomb(Clone)");
        Host.Frame();
        // The crate and the player both enter the bomb's trigger before it goes off. After 0.6
        // seconds the player's health is down from 2 to 1.
        Enter(bomb, crate.gameObject);
        Enter(bomb, player);
        Host.Seconds(0.6f);
        Assert.Equal(1, PlayerStats.Health);
        // A stay message from the bomb takes the crate's health to 0. By then Bomb.Detonate reads
        // false.
        Send("OnTriggerStay2D", crate, bomb.gameObject);
        Assert.Equal(0, crate.health);
        Assert.False(Bomb.Detonate);
        Host.Seconds(1);
        // Unity's overloaded == treats destroyed objects as null. So both the bomb and the timed
        // Despawn are expected destroyed within the next second.
        Assert.True(bomb == null && timed == null);
    }

    [Fact]
    public void BrokenCratesDropByTheLuckBands()
    {
        // luck is a private instance field, so it is read by reflection after each crate breaks.
        FieldInfo luck = typeof(Crate).GetField("luck", BindingFlags.NonPublic | BindingFlags.Instance);
        // With the seed fixed by Relaunch, 120 crates must produce all three outcomes, as the
        // final count checks.
        var crates = Enumerable.Range(0, 120).Select(i => Thing<Crate>("Crate")).ToList();
        crates.ForEach(c => (c.coin, c.heart) = (Host.Prefab("Coin"), Host.Prefab("Heart")));
        Host.Frame();
        var seen = new HashSet<string>();
        foreach (Crate crate in crates)
        {
            // The counts taken before the two hits let a new clone of either prefab be told apart
            // from earlier drops.
            int coins = Host.Objects("Coin(Clone)").Count, hearts = Host.Objects("Heart(Clone)").Count;
            crate.CrateHit();
            crate.CrateHit();
            int roll = (int)luck.GetValue(crate);
            string drop = Host.Objects("Coin(Clone)").Count > coins ? "coin" : Host.Objects("Heart(Clone)").Count > hearts ? "heart" : "none";
            // A roll of 81 or more drops a heart, 70 to 80 drops a coin, and below 70 drops
            // nothing. For example, a roll of 75 must leave one more coin and no new heart.
            Assert.Equal(roll >= 81 ? "heart" : roll >= 70 ? "coin" : "none", drop);
            seen.Add(drop);
        }
        Assert.Equal(3, seen.Count);
    }

    /// <summary>
    /// Wires a PotionGUI with five potion sprites, an empty sprite, empty and chug clips, and the
    /// coin prefab that the coin potion spreads.
    /// </summary>
    static PotionGUI Gui()
    {
        var gui = Script<PotionGUI>("PotionGUI");
        gui.potionEfectTransition = Obj("PotionTransition", typeof(Animator));
        gui.potionEffectImage = Obj("PotionImage", typeof(Image)).GetComponent<Image>();
        gui.potionEffectText = Label("PotionText");
        gui.potionGUI = Enumerable.Range(0, 5).Select(i => new Sprite()).ToArray();
        (gui.potionEmpty, gui.emptySound, gui.chugSound) = (new Sprite(), new AudioClip(), new AudioClip());
        gui.coin = Host.Prefab("Coin");
        return gui;
    }

    /// <summary>
    /// Holds q for one frame and then releases it, so each call is a single press.
    /// </summary>
    static void Drink()
    {
        Host.Hold("q");
        Host.Frame();
        Host.Hold();
    }

    [Fact]
    public void ASpeedPotionIsPickedUpDrunkWithQAndWearsOffExactly()
    {
        GameObject player = StartLevel();
        PotionGUI gui = Gui();
        var potion = Thing<Potion>();
        potion.SpeedPotion = true;
        Host.Frame();
        // Entering the potion marks it held. The GUI then shows its name and the first of its five
        // sprites.
        Enter(potion, player);
        Host.Frame();
        Assert.True(Potion.SpeedPotionActive);
        Assert.Equal("INCREASED SPEED", gui.potionEffectText.text);
        Assert.Same(gui.potionGUI[0], gui.potionEffectImage.sprite);
        Drink();
        // Drinking raises speed from 4 to 6. Ten seconds later speed is back to 4 and the potion
        // is no longer held.
        Assert.Equal(6, PlayerTopDownController.speed);
        Host.Seconds(10);
        Assert.Equal(4, PlayerTopDownController.speed);
        Assert.False(Potion.SpeedPotionActive);
    }

    [Fact]
    public void EveryPotionTakesEffectAndTimedOnesAreReversed()
    {
        GameObject player = StartLevel();
        PotionGUI gui = Gui();
        Hearts();
        float coolDown = PlayerTopDownController.coolDown;
        // Two potions are held at once, and one drink applies both. Max damage rises from 5 to 13
        // and the cooldown is 0.3 shorter.
        Potion.damagePotionActive = Potion.ATKPotionActive = true;
        Host.Frame();
        Drink();
        Assert.Equal(13, PlayerTopDownController.attackMaxDamage);
        Assert.Equal(coolDown - 0.3f, PlayerTopDownController.coolDown, 5);
        // A potion picked up while an effect runs is not reversed when it ends, and stays held.
        Potion.SpeedPotionActive = true;
        Host.Seconds(10);
        Assert.Equal(5, PlayerTopDownController.attackMaxDamage);
        Assert.Equal(coolDown, PlayerTopDownController.coolDown, 5);
        Assert.Equal(4, PlayerTopDownController.speed);
        // With maxHealth at 10, the health potion brings health to 9, one below the maximum.
        PlayerTopDownController.maxHealth = 10;
        Potion.healthPotionActive = Potion.coinPotionActive = true;
        Host.Frame();
        Drink();
        Host.Seconds(0.5f);
        Assert.Equal(9, PlayerStats.Health);
        List<GameObject> coins = Host.Objects("Coin(Clone)");
        // The coin potion spreads 20 coins, each within 2.5 of y 2.2.
        Assert.Equal(20, coins.Count);
        Assert.All(coins, c => Assert.InRange(c.transform.position.y, 2.2f - 2.5f, 2.2f + 2.5f));
        // Drunk with them, the speed potion keeps its ten seconds.
        Assert.Equal(6, PlayerTopDownController.speed);
        Host.Seconds(10);
        Assert.Equal(4, PlayerTopDownController.speed);
        // With nothing held, a drink plays the empty clip last.
        Drink();
        Assert.Same(gui.emptySound, Played(gui).Last());
    }
}
