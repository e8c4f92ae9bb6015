/*
 * Tests the main menu, the save file and the pause menu, loading scenes through Host and checking
 * the static stats. Saved takes a snapshot of the statics that a save is expected to store.
 * SetStats creates a PlayerSave, runs a frame and gives each of those statics a value. A round
 * trip compares the snapshot taken before Relaunch resets the statics with one taken after
 * loading. Each test has its own save folder, so no file exists until a save in that test writes
 * it.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Scenes;

public class MenuTests : GameTest
{
    /// <summary>
    /// PlayerData.json sits inside the per-test persistentDataPath that GameTest sets.
    /// </summary>
    static string SaveFile { get { return Application.persistentDataPath + "/PlayerData.json"; } }

    [Fact]
    public void MainMenuPlaysTitleShowsOptionsAndStartsANewGame()
    {
        Host.Load(Menu);
        Host.Frame();
        var menu = Find<MainMenu>("Menu");
        var sound = Find<SoundManager>("SoundManager");
        Assert.Same(sound.TitleTrack, Played(sound).Last());
        // No save exists yet in this test's folder, so Load starts out not interactable.
        Assert.False(menu.load.GetComponent<Button>().interactable);
        menu.OptionsButton();
        Assert.True(menu.optionButtons.All(o => o.activeSelf) && menu.buttons.All(b => !b.activeSelf));
        menu.BackButton();
        Assert.True(menu.optionButtons.All(o => !o.activeSelf) && menu.buttons.All(b => b.activeSelf));
        menu.NewGameStart();
        Assert.True(menu.NewGame.activeSelf && !menu.title.activeSelf);
        // Starting a new game moves to the level scene and writes a save whose hasSaved is false.
        menu.StartButton();
        Host.Frame();
        Assert.Equal(Level, Host.scene);
        Assert.False(JsonUtility.FromJson<PersistantPlayerData>(File.ReadAllText(SaveFile)).hasSaved);
    }

    [Fact]
    public void ASavedGameIsOfferedAfterARestartShownAndLoaded()
    {
        Host.Load(Menu);
        Host.Frame();
        // The game is saved from the menu. Relaunch then resets the statics but keeps the folder,
        // so the menu finds the file and enables Load.
        Coin.collected = 12;
        LevelUp.playerLevel = 3;
        Find<PlayerSave>("PlayerSave").SaveGame();
        Relaunch();
        Host.Load(Menu);
        Host.Frame();
        var menu = Find<MainMenu>("Menu");
        Assert.True(menu.load.GetComponent<Button>().interactable);
        menu.LoadPage();
        Host.Frame();
        // The coins and level shown here can only come from the file, because Relaunch reset the
        // statics they were saved from.
        Assert.Equal("COINS:12", menu.loadPage.GetComponent<loadStats>().Coins.text);
        Assert.Equal("LEVEL:3", menu.loadPage.GetComponent<loadStats>().Level.text);
        // The exit request is seen through Host.quitRequested. The test then goes on to
        // LoadButton.
        menu.ExitButton();
        Assert.True(Host.quitRequested);
        menu.LoadButton();
        Host.Frame();
        Assert.Equal(Level, Host.scene);
    }

    [Fact]
    public void OptionSlidersSetEffectAndMusicVolumes()
    {
        Host.Load(Menu);
        Host.Frame();
        var menu = Find<MainMenu>("Menu");
        menu.OptionsButton();
        // Slider 1 ends up as the menu's own AudioSource volume, and slider 0 as the
        // SoundManager's.
        menu.optionButtons[0].GetComponent<Slider>().value = 0.25f;
        menu.optionButtons[1].GetComponent<Slider>().value = 0.5f;
        Host.Frame(2);
        Assert.Equal(0.5f, menu.GetComponent<AudioSource>().volume);
        Assert.Equal(0.25f, Find<AudioSource>("SoundManager").volume);
    }

    /// <summary>
    /// The values are boxed into one object array, so a single Assert.Equal compares every field
    /// whatever its type.
    /// </summary>
    static object[] Saved()
    {
        return new object[] { PlayerStats.Health, PlayerTopDownController.speed, PlayerTopDownController.maxHealth,
            PlayerTopDownController.critChance, PlayerTopDownController.coolDown, PlayerTopDownController.attackMaxDamage,
            PlayerTopDownController.attackMinDamage, PlayerTopDownController.arrowAmount, Coin.collected, LevelUp.playerLevel,
            Coin.keysCollected, LevelUp.currentXP, PlayerGenerator.DungeonLevel, SkillProgression.pointsInHealth,
            SkillProgression.pointsInMovement, SkillProgression.pointsInDamage, SkillProgression.pointsInAttack,
            SkillProgression.pointsInCrit, PlayerSave.hasSaved };
    }

    static PlayerSave SetStats()
    {
        // A frame runs first, then every field the save should carry gets a value that the round
        // trip must bring back.
        var save = Obj("PlayerSave", typeof(PlayerSave)).GetComponent<PlayerSave>();
        Host.Frame();
        PlayerStats.Health = 5; PlayerTopDownController.speed = 5.5f; PlayerTopDownController.maxHealth = 8;
        PlayerTopDownController.critChance = 7; PlayerTopDownController.coolDown = 0.5f; PlayerTopDownController.attackMaxDamage = 9;
        PlayerTopDownController.attackMinDamage = 4; PlayerTopDownController.arrowAmount = 13; Coin.collected = 21; LevelUp.playerLevel = 4;
        Coin.keysCollected = 2; LevelUp.currentXP = 0.3f; PlayerGenerator.DungeonLevel = 3; SkillProgression.pointsInHealth = 1;
        SkillProgression.pointsInMovement = 2; SkillProgression.pointsInDamage = 3; SkillProgression.pointsInAttack = 1;
        SkillProgression.pointsInCrit = 2;
        return save;
    }

    [Fact]
    public void SaveAndLoadRoundTripEveryField()
    {
        PlayerSave save = SetStats();
        save.SaveGame();
        // The snapshot is taken after saving. Relaunch then resets every static, and the same
        // PlayerSave instance loads the values back.
        object[] saved = Saved();
        Relaunch();
        save.LoadGame();
        Assert.Equal(saved, Saved());
    }

    [Fact]
    public void AFailedRunSavesAFreshRunButKeepsProgress()
    {
        PlayerSave save = SetStats();
        save.SaveFailedGame();
        object[] saved = Saved();
        // A failed run resets health to 2, arrows to 10, and coins and keys to 0. It keeps player
        // level 4 and dungeon level 3, and this reset state is what the load must restore.
        Assert.Equal(new object[] { 2, 10, 0, 0, 4, 3 }, new object[] { PlayerStats.Health, PlayerTopDownController.arrowAmount,
            Coin.collected, Coin.keysCollected, LevelUp.playerLevel, PlayerGenerator.DungeonLevel });
        Relaunch();
        save.LoadGame();
        Assert.Equal(saved, Saved());
    }

    [Fact]
    public void EscapePausesTimeAndMusicUntilResume()
    {
        StartLevel();
        var pause = Find<PauseMenu>("PauseMenu");
        var music = Find<AudioSource>("SoundManager");
        // Escape is held for two frames. Time, music and attacking all stop, and Resume brings
        // each back within one frame.
        Host.Hold("escape");
        Host.Frame(2);
        Assert.True(Time.timeScale == 0 && pause.canvas.activeSelf && !music.isPlaying && !PlayerTopDownController.canAttack);
        pause.OptionsButton();
        Assert.True(pause.optionButtons[1].activeSelf && !pause.buttons[2].activeSelf);
        pause.BackButton();
        Assert.True(!pause.optionButtons[1].activeSelf && pause.buttons[2].activeSelf);
        pause.ResumeButton();
        Host.Frame();
        Assert.True(Time.timeScale == 1 && !pause.canvas.activeSelf && music.isPlaying && PlayerTopDownController.canAttack);
    }

    [Fact]
    public void ExitFromPauseReturnsToTheMenuWithAFreshRun()
    {
        StartLevel();
        // Level 6 and a boss level are set, so the exit can be seen resetting both and clearing
        // the player.
        MapGenerator.Level = 6;
        NextLevel.BossLevel = true;
        Find<PauseMenu>("PauseMenu").ExitButton();
        Host.Frame();
        Assert.Equal(Menu, Host.scene);
        Assert.True(PlayerGenerator.Player == null);
        Assert.Equal(0, MapGenerator.Level);
        Assert.False(NextLevel.BossLevel);
    }
}
