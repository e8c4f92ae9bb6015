/*
 * Drives the dungeon scripts through the stub engine's Host, stepping frames or seconds and then
 * checking the generated rooms, the level-dependent NPC, shop and room colour, the start scene,
 * player spawn and banner, exits, the level key and the boss fight. Static fields such as
 * MapGenerator.Level and NextLevel.BossLevel survive scene loads, so tests set them and then
 * reload to see their effect. Reload fixes the order: load, one frame, the optional callback, then
 * a second frame.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using static Scenes;

public class DungeonTests : GameTest
{
    /// <summary>
    /// Uses exact float equality on x and y and ignores z, so only objects at precisely the same
    /// spot count as being in a room.
    /// </summary>
    static bool At(GameObject a, GameObject b)
    {
        return a.transform.position.x == b.transform.position.x && a.transform.position.y == b.transform.position.y;
    }

    /// <summary>Reloads the level scene; ready runs on its objects before they start.</summary>
    static PlayerGenerator Reload(Action<PlayerGenerator> ready = null)
    {
        SceneManager.LoadScene(Level);
        // ready receives the generator found after this first frame.
        // BannerPrefersTheBossThenTheDungeon uses it to set isStart before the next frame.
        Host.Frame();
        ready?.Invoke(Find<PlayerGenerator>("PlayerGenerator"));
        Host.Frame();
        return Find<PlayerGenerator>("PlayerGenerator");
    }

    [Fact]
    public void RoomsFillNumberedSlotsWithExitAndChestInDifferentPlainRooms()
    {
        for (int seed = 0; seed < 25; seed++)
        {
            Relaunch();
            // The seed is set after Relaunch and before StartLevel, so the whole map for this run
            // comes from one seeded sequence.
            UnityEngine.Random.InitState(seed);
            StartLevel();
            // Filled slots come first, and TakeWhile stops at the first null, so unused trailing
            // slots drop out of the count.
            GameObject[] rooms = Find<MapGenerator>("MapGenerator").roomSpawned.TakeWhile(r => r != null).ToArray();
            Assert.InRange(rooms.Length, 12, 15);
            Assert.Equal("Room0", rooms[0].name);
            // Pins the variants each slot may take; for example, slot 7 may only be Room7_1 or
            // Room7_3. The pattern has no end anchor, so slots past 11 are checked only by the
            // loop below.
            Assert.Matches("^Room1_5 Room2_5 Room3_[1-3] Room4_0 Room5_[1-3] Room6_0 Room7_[13] Room8_0 Room9_[01] Room10_[0-3] Room11_[01]",
                string.Join(" ", rooms.Select(r => r.name).Skip(1)));
            for (int i = 1; i < rooms.Length; i++)
            {
                Assert.StartsWith("Room" + i + "_", rooms[i].name);
                // Rooms sit on a 10-unit grid. A negative coordinate such as -10 gives -0 here,
                // which still equals 0.
                Assert.True(rooms[i].transform.position.x % 10 == 0 && rooms[i].transform.position.y % 10 == 0);
            }
            int exit = Array.FindIndex(rooms, r => At(r, GameObject.Find("Exit(Clone)")));
            int chest = Array.FindIndex(rooms, r => At(r, GameObject.Find("Chest(Clone)")));
            // FindIndex returns -1 when nothing matches, and exit > 0 also rules out Room0 at
            // index 0.
            Assert.True(exit > 0 && chest > 0 && exit != chest);
            Assert.EndsWith("_0", rooms[exit].name);
            Assert.EndsWith("_0", rooms[chest].name);
            var generators = Host.Objects("RoomGen(Clone)");
            // With 15 rooms there must be 12 RoomGen clones, and none of them may sit at the exit
            // or chest room.
            Assert.Equal(rooms.Length - 3, generators.Count);
            Assert.DoesNotContain(generators, g => At(g, rooms[exit]) || At(g, rooms[chest]));
        }
    }

    [Fact]
    public void ShopNpcAndRoomColourFollowTheLevel()
    {
        StartLevel();
        foreach (int level in new[] { 1, 2, 3, 4 })
        {
            MapGenerator.Level = level;
            Reload();
            var map = Find<MapGenerator>("MapGenerator");
            Assert.Equal(level == 1, map.NPC.activeSelf);
            Assert.Equal(level % 2 == 0, GameObject.Find("Shop(Clone)") != null);
            var colour = map.roomSpawned[1].GetComponent<RoomColor>();
            // Level 1 always uses sprite 0, and later levels use the entry chosen by the static
            // levelColor.
            Assert.Same(colour.spriteColor[level == 1 ? 0 : MapGenerator.levelColor], colour.GetComponent<SpriteRenderer>().sprite);
        }
        Assert.Equal(2, MapGenerator.levelBuff);
    }

    [Fact]
    public void StartScenePicksOneRoomAndPlaysTheQuietTrack()
    {
        var sound = Script<SoundManager>("SoundManager");
        sound.QuietTrack = new AudioClip();
        var select = Thing<StartSelect>();
        // All three rooms start hidden, so the single active one afterwards was switched on by the
        // start scripts.
        select.rooms = new[] { Hidden(Obj("A")), Hidden(Obj("B")), Hidden(Obj("C")) };
        Thing<StartRoom>();
        Host.Frame();
        Assert.Single(select.rooms, r => r.activeSelf);
        Assert.Same(sound.QuietTrack, Played(sound).Last());
    }

    [Fact]
    public void OnePlayerSpawnsAndTheBannerShowsAfterALoad()
    {
        GameObject player = StartLevel();
        Assert.Equal(2.2f, player.transform.position.y);
        MapGenerator.Level = 3;
        PlayerGenerator generator = Reload();
        Assert.Single(Host.Objects("Player"));
        Assert.Equal("Level 3", generator.levelTrans.text);
        Assert.False(generator.coinNum.enabled || generator.arrowNum.enabled || generator.keyNum.enabled);
        Host.Seconds(1);
        Assert.True(generator.coinNum.enabled && generator.arrowNum.enabled && generator.keyNum.enabled);
        generator.OnDead();
        Assert.True(generator.gameOver.activeSelf && !generator.coinNum.enabled);
    }

    [Fact]
    public void BannerPrefersTheBossThenTheDungeon()
    {
        StartLevel();
        PlayerGenerator generator = Reload(g => g.isStart = true);
        Assert.Equal("Dungeon 1", generator.levelTrans.text);
        // With isStart set, the player lands at y 0 rather than the 2.2 seen after StartLevel.
        Assert.Equal(0, GameObject.Find("Player").transform.position.y);
        NextLevel.BossLevel = true;
        // BossLevel takes precedence over isStart when the banner text is chosen.
        Assert.Equal("BOSS FIGHT!", Reload(g => g.isStart = true).levelTrans.text);
    }

    [Fact]
    public void ExitRaisesTheLevelAndLoadsTheBossAtSix()
    {
        Host.AddScene("Boss", () => { });
        GameObject player = StartLevel();
        Enter(Find<NextLevel>("Exit(Clone)"), player);
        Host.Frame(2);
        Assert.Equal(1, MapGenerator.Level);
        Assert.Equal(Level, Host.scene);
        MapGenerator.Level = 5;
        Enter(Find<NextLevel>("Exit(Clone)"), GameObject.Find("Player"));
        Host.Frame();
        Assert.Equal("Boss", Host.scene);
        Assert.True(NextLevel.BossLevel);
    }

    [Fact]
    public void TheLevelKeyCompletesTheDungeonOnce()
    {
        Host.AddScene("Results", () => { });
        var complete = Thing<LevelComplete>();
        complete.deathTransition = Hidden(Obj("Transition", typeof(Animator)));
        complete.keyObt = Hidden(Obj("KeyObtained"));
        complete.hideUI = Obj("UI");
        complete.CompleteLevel = "Results";
        var key = Thing<Coin>();
        key.levelKey = true;
        Host.Frame();
        Enter(key, Tagged("Player"));
        Host.Frame();
        Assert.True(complete.keyObt.activeSelf && complete.deathTransition.activeSelf && !complete.hideUI.activeSelf);
        Assert.False(Coin.levelComplete);
        Host.Seconds(2);
        Assert.Equal("Results", Host.scene);
    }

    [Fact]
    public void BeatingTheBossStopsTheMusicAndRevealsTheKey()
    {
        var boss = Thing<BossFight>();
        boss.BossUI = Hidden(Obj("BossBar"));
        boss.enemy = Thing<Enemy>("Enemy");
        boss.cleanUp = Obj("CleanUp");
        boss.key = Obj("Key", typeof(SpriteRenderer));
        Host.Frame();
        Enter(boss, Tagged("Player"));
        Assert.True(boss.BossUI.activeSelf && boss.GetComponent<AudioSource>().isPlaying);
        boss.enemy.health = 0;
        Host.Frame();
        Assert.False(boss.BossUI.activeSelf || boss.GetComponent<AudioSource>().isPlaying);
        // A destroyed object compares equal to null through the stub's == operator.
        Assert.True(boss.cleanUp == null);
        // Compared exactly, so the green channel must come out as the same float as 225 / 255f.
        Assert.Equal(225 / 255f, boss.key.GetComponent<SpriteRenderer>().color.g);
    }
}
