/*
 * Exercises the combat and room scripts: an enemy spawned into its bounds fighting the player
 * behind locked doors, a fireball caster, barrel spawning and a pulsing slime, and a rotated
 * teleport. EnemyPrefab and Door assemble only the objects and fields those scripts read. Each
 * test advances the Host by frames or seconds between Enter and Exit calls and then checks static
 * results such as Enemy.inCombat, Enemy.kills and PlayerStats.Health.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static Scenes;

public class EnemyTests : GameTest
{
    /// <summary>The enemy prefab as EnemySpawn places it: a root holding InBounds, child 0 the Enemy.</summary>
    static GameObject EnemyPrefab(GameObject projectile = null)
    {
        var bounds = Scenes.Prefab<InBounds>("Slime");
        var enemy = Child(bounds.gameObject, "Enemy", typeof(AudioSource), typeof(SpriteRenderer), typeof(Rigidbody2D),
            typeof(BoxCollider2D), typeof(Enemy)).GetComponent<Enemy>();
        // Health 6 lets the first test wound the enemy with the sword and still find it alive. The
        // target is a Target child of the root.
        enemy.tag = "Enemy";
        (enemy.health, enemy.projectile, enemy.target) = (6, projectile, Child(bounds.gameObject, "Target").transform);
        bounds.enemy = enemy;
        return bounds.gameObject;
    }

    static Doors Door()
    {
        var door = Thing<Doors>();
        Child(door.gameObject, "TeleportBox");
        // The collider is a separate object, so the test can watch it switch off while the door is
        // open and back on after the player leaves.
        door.collider = Obj("DoorCollider");
        (door.open, door.locked) = (new AudioClip(), new AudioClip());
        return door;
    }

    [Fact]
    public void AnEnemyInItsBoundsLocksTheDoorsAndDiesToSwordAndArrow()
    {
        GameObject player = StartLevel();
        PlayerTopDownController.critChance = 0;
        // Only enemies slot 0 holds a prefab. The null slots 1 and 2 spawn nothing, and the enemy
        // lands on the point at y -1.
        var spawner = Thing<EnemySpawn>();
        (spawner.enemies, spawner.spawnPoint1) = (new[] { EnemyPrefab(), null, null }, Obj("Point").transform);
        spawner.spawnPoint1.position = new Vector3(0, -1, 0);
        (spawner.barrelSpawn, spawner.exploBarrelSpawn) = (new GameObject[0], new GameObject[0]);
        Doors door = Door();
        Host.Frame();
        GameObject placed = GameObject.Find("Slime(Clone)");
        var enemy = placed.transform.GetChild(0).GetComponent<Enemy>();
        Assert.Equal(-1, enemy.transform.position.y);
        Enter(placed.GetComponent<InBounds>(), player);
        Host.Seconds(1);
        Assert.True(Enemy.inCombat);
        // The enemy has moved up from its start at -1; after StartLevel the player stands at y
        // 2.2.
        Assert.True(enemy.transform.position.y > -0.9f);
        Enter(door, player);
        Assert.Same(door.locked, Played(door).Last());
        // Places the enemy 0.7 below the player's starting y before Fire1 and then Fire2 are each
        // held for two frames. Hold() with no names releases both.
        enemy.transform.position = new Vector3(0, 1.5f, 0);
        Host.Hold("Fire1");
        Host.Frame(2);
        Host.Hold("Fire2");
        Host.Frame(2);
        Host.Hold();
        Assert.True(enemy.health > 0 && enemy.health < 6);
        Enter(enemy, GameObject.Find("Arrow(Clone)"));
        Assert.Equal(1, Enemy.kills);
        Host.Seconds(1);
        Assert.True(enemy == null);
        Assert.False(Enemy.inCombat);
        Enter(door, player);
        Host.Seconds(0.5f);
        Assert.Same(door.open, Played(door).Last());
        Assert.False(door.collider.activeSelf);
        Exit(door, player);
        Host.Seconds(0.5f);
        // After the player leaves, the collider returns and the Animator's State is back to 0.
        Assert.True(door.collider.activeSelf);
        Assert.Equal(0, door.GetComponent<Animator>().GetInteger("State"));
    }

    [Fact]
    public void ACasterFiresAtThePlayerAndTheFireballHurtsAndDespawns()
    {
        GameObject player = StartLevel();
        var fireBall = Scenes.Prefab<FireBall>("FireBall", typeof(Rigidbody2D));
        Instantiate(EnemyPrefab(fireBall.gameObject)).transform.GetChild(0).GetComponent<Enemy>().FollowPlayer();
        Host.Seconds(2.1f);
        GameObject cast = GameObject.Find("FireBall(Clone)");
        // The caster sits at the origin, below the player, so the fireball must travel upward.
        Assert.True(cast.GetComponent<Rigidbody2D>().velocity.y > 0);
        Enter(cast.GetComponent<FireBall>(), player);
        Assert.Equal(1, PlayerStats.Health);
        Host.Seconds(3);
        Assert.True(cast == null);
    }

    static GameObject Instantiate(GameObject prefab) { return Object.Instantiate(prefab, new Vector3(0, 0, 0), Quaternion.identity); }

    [Fact]
    public void TheSpawnerPlacesBarrelsAndASlimePulsesWhileAlive()
    {
        var spawner = Thing<EnemySpawn>();
        spawner.enemies = new GameObject[3];
        (spawner.barrel, spawner.exploBarrel) = (Host.Prefab("Barrel"), Host.Prefab("ExplosiveBarrel"));
        // The null second marker yields no barrel, which leaves exactly one Barrel clone.
        spawner.barrelSpawn = new[] { Obj("Marker", typeof(SpriteRenderer)), null };
        spawner.exploBarrelSpawn = new[] { Obj("Marker", typeof(SpriteRenderer)) };
        spawner.exploBarrelSpawn[0].transform.position = new Vector3(3, 4, 0);
        var slime = Obj("Slime", typeof(Slime)).GetComponent<Slime>();
        slime.enemy = Thing<Enemy>("Enemy");
        Host.Seconds(0.1f);
        Assert.Single(Host.Objects("Barrel(Clone)"));
        Assert.Equal(4, GameObject.Find("ExplosiveBarrel(Clone)").transform.position.y);
        Assert.False(spawner.exploBarrelSpawn[0].GetComponent<SpriteRenderer>().enabled);
        Assert.InRange(slime.transform.localScale.x, 3.05f, 3.25f);
        slime.enemy.health = 0;
        // Once health is 0 the scale must stop changing, so it is sampled here and compared after
        // another tenth of a second.
        float scale = slime.transform.localScale.x;
        Host.Seconds(0.1f);
        Assert.Equal(scale, slime.transform.localScale.x);
    }

    [Fact]
    public void ATeleportMovesThePlayerToItsFirstChildAndTheCoverToItsSecond()
    {
        GameObject player = StartLevel();
        Obj("Main Camera");
        GameObject cover = Obj("BackgroundCover");
        Obj("RoomTransition", typeof(Animator));
        var teleport = Thing<Teleport>("Untagged", 10, 0);
        Child(teleport.gameObject, "Destination").transform.localPosition = new Vector3(1, 2, 0);
        Child(teleport.gameObject, "Centre").transform.localPosition = new Vector3(0, 5, 0);
        // The asserts follow from a teleport at (10, 0) turned 90° about z. Destination's local
        // (1, 2) rotates to (-2, 1) and lands at (8, 1). Centre's (0, 5) rotates to (-5, 0) and
        // lands at (5, 0), and the cover is placed there at z -10.
        teleport.transform.eulerAngles = new Vector3(0, 0, 90);
        Host.Frame();
        Enter(teleport, player);
        Assert.Equal(8, player.transform.position.x, 4);
        Assert.Equal(1, player.transform.position.y, 4);
        Assert.Equal(new[] { 5f, 0, -10 }, new[] { cover.transform.position.x, cover.transform.position.y, cover.transform.position.z }.Select(v => (float)System.Math.Round(v, 4)));
        Assert.Equal(1, GameObject.Find("RoomTransition").GetComponent<Animator>().GetInteger("State"));
    }
}
