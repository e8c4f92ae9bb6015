/*
 * Tests the top-down player, the platformer body, damage sources, contact damage, the run timer
 * and the heart display. These are driven through held keys, trigger and collision messages, and
 * Host frames. State reads the Animator integer for facing. As checked below, it is 0 when idle
 * and 1 to 4 after s, d, w and a. Swing holds a button for two frames and releases it for one, so
 * each call is one attack.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Scenes;

public class PlayerTests : GameTest
{
    static int State(GameObject g) { return g.GetComponent<Animator>().GetInteger("State"); }

    [Fact]
    public void AxesMoveThePlayerAndTheFacingFollowsTheLastDirection()
    {
        GameObject player = StartLevel();
        var move = player.GetComponent<PlayerTopDownController>();
        Host.Hold("d");
        Host.Seconds(0.5f);
        // After half a second of d the player is at x 2.
        Assert.Equal(2, player.transform.position.x, 3);
        // Each tuple gives the key, the expected State, the hit range's z rotation and the
        // emitter's local y.
        var keys = new[] { ("s", 1, 0f, -0.04f), ("d", 2, 90f, 0f), ("w", 3, 180f, 0.04f), ("a", 4, 270f, 0f) };
        foreach (var (key, state, angle, y) in keys)
        {
            Host.Hold(key, "s d".Contains(key) ? "" : key);
            Host.Frame();
            Assert.Equal(state, State(player));
            Assert.Equal(angle, move.hitRange.transform.eulerAngles.z, 3);
            Assert.Equal(y, move.emitter.transform.localPosition.y, 3);
        }
        // With d, s and w held together, State is 1, the same as for s alone.
        Host.Hold("d", "s", "w");
        Host.Frame();
        Assert.Equal(1, State(player));
        Host.Hold();
        Host.Frame(2);
        Assert.Equal(0, State(player));
        // Once released, the player has no vertical velocity, and the emitter keeps the offset of
        // the last facing, -0.04.
        Assert.Equal(0, player.GetComponent<Rigidbody2D>().velocity.y);
        Assert.Equal(-0.04f, move.emitter.transform.localPosition.y, 3);
    }

    static void Swing(string button)
    {
        Host.Hold(button);
        Host.Frame(2);
        Host.Hold();
        Host.Frame();
    }

    [Fact]
    public void SwordHitsTheNearestCrateOrEnemyAlongTheFacing()
    {
        GameObject player = StartLevel();
        // The crate at y 1.5 takes the hit and drops from 2 to 1. farCrate at 0.8 keeps 2.
        var crate = Thing<Crate>("Crate", 0, 1.5f);
        var farCrate = Thing<Crate>("Crate", 0, 0.8f);
        Host.Frame();
        Swing("Fire1");
        Assert.Equal(1, crate.health);
        Assert.Equal(2, farCrate.health);
        // An immediate second swing leaves the crate at 1. The later swings first wait a second,
        // or the full cooldown.
        Swing("Fire1");
        Assert.Equal(1, crate.health);
        crate.transform.position = farCrate.transform.position = new Vector3(9, 9, 0);
        var enemy = Thing<Enemy>("Enemy", 0, 1.5f);
        enemy.gameObject.AddComponent<Rigidbody2D>().mass = 1000;
        Host.Seconds(1);
        Swing("Fire1");
        Assert.InRange(PlayerStats.attack, PlayerTopDownController.attackMinDamage, PlayerTopDownController.attackMaxDamage);
        // The enemy starts at 10 health and loses the rolled attack, which lies between the min
        // and max damage.
        Assert.Equal(10 - PlayerStats.attack, enemy.health);
        Assert.True(enemy.GetComponent<Rigidbody2D>().velocity.y < 0);
        // With a crit chance above 100 the next swing is expected to crit, so the attack equals
        // critAttackDamage.
        PlayerTopDownController.critChance = 101;
        Host.Seconds(PlayerTopDownController.coolDown);
        Swing("Fire1");
        Assert.Equal(PlayerTopDownController.critAttackDamage, PlayerStats.attack);
    }

    [Fact]
    public void ArrowsLeaveTheEmitterSpendOneAndWaitForTheReload()
    {
        GameObject player = StartLevel();
        var crate = Thing<Crate>("Crate", 5, 5);
        Host.Seconds(1);
        Swing("Fire2");
        GameObject arrow = GameObject.Find("Arrow(Clone)");
        // One shot spends one arrow of 20, leaving 19. The arrow starts between y 2.1 and 2.16 and
        // moves downward.
        Assert.Equal(19, PlayerTopDownController.arrowAmount);
        Assert.InRange(arrow.transform.position.y, 2.1f, 2.16f);
        Assert.True(arrow.GetComponent<Rigidbody2D>().velocity.y < 0);
        // A second shot made at once adds no arrow. Later, with the arrow count set to 0, a shot
        // adds none either.
        Swing("Fire2");
        Assert.Single(Host.Objects("Arrow(Clone)"));
        Host.Seconds(0.5f);
        PlayerTopDownController.arrowAmount = 0;
        Swing("Fire2");
        Assert.Single(Host.Objects("Arrow(Clone)"));
        // The existing arrow then hits the crate, taking it from 2 to 1.
        Enter(crate, arrow);
        Assert.Equal(1, crate.health);
    }

    [Fact]
    public void PlatformerRampsWithinItsBoundsAndJumpsOnlyAfterLanding()
    {
        // No level scene is loaded; the body runs alone with a speed ramp from 1 to 30.
        var body = Thing<PlayerPlatformerMovement>("Player");
        var rigidbody = body.gameObject.AddComponent<Rigidbody2D>();
        body.initialVelocity = 1;
        body.finalVelocity = 30;
        Host.Hold("d");
        Host.Seconds(1);
        // 10 a second; the first frame's step is lifted to initialVelocity.
        Assert.Equal(1 + 10 * 0.98f, body.currentVelocity, 3);
        Host.Seconds(3);
        // Three more seconds at 10 a second would pass 30, so currentVelocity stops at
        // finalVelocity.
        Assert.Equal(30, body.currentVelocity);
        Assert.True(rigidbody.velocity.x > 0);
        Host.Hold("a");
        Host.Frame();
        Assert.True(rigidbody.velocity.x < 0);
        Host.Hold();
        Host.Frame();
        // Releasing the keys drops currentVelocity back to initialVelocity.
        Assert.Equal(1, body.currentVelocity);
        Host.Hold("Jump");
        Host.Frame();
        // Jump does nothing before the body has touched a Ground-tagged object. After landing,
        // releasing and pressing Jump again gives an upward velocity of 4.
        Assert.True(rigidbody.velocity.y == 0);
        body.gameObject.SendMessage("OnCollisionEnter2D", new Collision2D(Tagged("Ground")));
        Host.Hold();
        Host.Frame();
        Host.Hold("Jump");
        Host.Frame();
        Assert.Equal(4, rigidbody.velocity.y);
    }

    [Fact]
    public void SpikesFireballsAndBombsHurtUntilDeathLoadsGameOver()
    {
        // GameOver is registered as an empty scene, so loading it can be checked by name.
        Host.AddScene("GameOver", () => { });
        GameObject player = StartLevel();
        // Without the pause menu, nothing sets the time scale back to 1 after the death stops it.
        GameObject.Find("PauseMenu").SetActive(false);
        var spikes = Thing<Spikes>();
        var fireBall = Thing<FireBall>();
        var bomb = Thing<Bomb>("Untagged", 0, 0);
        bomb.gameObject.AddComponent<CircleCollider2D>();
        bomb.explode = Host.Prefab("Explosion");
        Host.Frame();
        Enter(spikes, player);
        Enter(fireBall, player);
        Enter(bomb, player);
        // From 2 health, the spikes, the fireball and the bomb's touch together reach 0. The
        // bomb's delayed blast then takes health to -1.
        Assert.Equal(0, PlayerStats.Health);
        Host.Seconds(0.6f);
        Assert.Equal(-1, PlayerStats.Health);
        Assert.True(player.GetComponent<PlayerStats>().deadPlayer.activeSelf);
        Assert.False(player.GetComponent<PlayerTopDownController>().enabled);
        // A little over three seconds after the death, GameOver is the loaded scene.
        Host.Seconds(3.1f);
        Assert.Equal("GameOver", Host.scene);
    }

    [Fact]
    public void EnemyContactHurtsOncePerWindowAndTheTimerRollsIntoMinutes()
    {
        GameObject player = StartLevel();
        var contact = new Collision2D(Tagged("Enemy"));
        // Two stay messages in a row hurt only once, from 2 to 1. After 2.1 seconds the next
        // message hurts again.
        player.SendMessage("OnCollisionStay2D", contact);
        player.SendMessage("OnCollisionStay2D", contact);
        Assert.Equal(1, PlayerStats.Health);
        Host.Seconds(2.1f);
        player.SendMessage("OnCollisionStay2D", contact);
        Assert.Equal(0, PlayerStats.Health);
        // Just under a minute, two frames carry levelTime over into minutes, leaving under a
        // second.
        PlayerStats.levelTime = 59.99f;
        Host.Frame(2);
        Assert.Equal(1, PlayerStats.minutes);
        Assert.True(PlayerStats.levelTime < 1);
    }

    [Fact]
    public void HeartsShowHealthPlusOne()
    {
        // Health 3 lights the first four hearts and leaves the fifth and later ones off, one more
        // than the health value.
        GameObject[] hearts = Hearts();
        PlayerStats.Health = 3;
        Host.Frame();
        Assert.Equal(4, hearts.Count(h => h.GetComponent<Image>().enabled));
        Assert.True(hearts[3].GetComponent<Image>().enabled && !hearts[4].GetComponent<Image>().enabled);
    }
}
