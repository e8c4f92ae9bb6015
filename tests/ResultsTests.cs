/*
 * Tests the results scene. LevelUp ranks a finished run, adds experience and may raise the level.
 * SkillProgression then lets the player spend three points on five rows of four toggles. Results
 * builds every field both scripts read, and the two scripts share the next button, the tip and the
 * stats board. Tests seed the run and skill statics before building the scene, then advance time
 * so the summary plays out.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Scenes;

public class ResultsTests : GameTest
{
    /// <summary>The results scene: the run summary, the XP bar and the skill board, hidden until a level-up.</summary>
    static LevelUp Results()
    {
        var up = Script<LevelUp>("LevelUp");
        up.hasWon = true;
        up.kills = Label("Kills"); up.minutesPassed = Label("Minutes"); up.secondsPassed = Label("Seconds");
        up.coins = Label("Coins"); up.Reached = Label("Reached");
        up.Ranking = Row(4, "Rank").Select(Hidden).ToArray();
        up.LevelUpTitle = Hidden(Obj("LevelUpTitle"));
        up.PlayerStatsBoard = Obj("PlayerStats");
        up.TIP = Hidden(Obj("Tip"));
        up.NextButton = Hidden(Obj("Next"));
        up.levelUI = Obj("XP", typeof(RectTransform), typeof(Image)).GetComponent<Image>();
        up.main = Level;
        up.mainMenu = Menu;
        var skills = Script<SkillProgression>("SkillBoard");
        up.SkillBoard = skills.SkillBoard = Hidden(skills.gameObject);
        // Only the first toggle of each row starts interactable. Every change, on or off, calls
        // the row's handler, so setting isOn in a test acts like a click.
        Func<Action, Toggle[]> row = press => Row(4, "Toggle", typeof(Toggle)).Select((g, i) =>
        {
            var toggle = g.GetComponent<Toggle>();
            toggle.interactable = i == 0;
            toggle.onValueChanged.AddListener(on => press());
            return toggle;
        }).ToArray();
        skills.Health = row(skills.OnHealthPressed); skills.Movement = row(skills.OnMovePressed);
        skills.Strength = row(skills.OnDamagePressed); skills.Dex = row(skills.OnAttackPressed);
        skills.CritChance = row(skills.OnCritPressed);
        skills.lastAdded = new Toggle[3];
        skills.points = Label("Points"); skills.maxHealth = Label("MaxHealth"); skills.MaxMovement = Label("MaxMovement");
        skills.MaxDamage = Label("MaxDamage"); skills.MaxAttack = Label("MaxAttack"); skills.MaxCrit = Label("MaxCrit");
        skills.NextButton = up.NextButton;
        skills.RevertButton = Obj("Revert", typeof(Button));
        skills.saveButton = Obj("Save", typeof(Button));
        skills.SavedButton = Hidden(Obj("Saved"));
        skills.PlayerStat = up.PlayerStatsBoard;
        skills.ContinueButtons = Row(3, "Continue").Select(Hidden).ToArray();
        skills.TIP = up.TIP;
        return up;
    }

    [Fact]
    public void ResultsRankTheRunLevelUpAndSpendThreePoints()
    {
        // 60 kills in 1 minute with 10 coins is expected to rank B, index 1. At level 1 with XP
        // 0.5, this run reaches level 2.
        Enemy.kills = 60; PlayerStats.minutes = 1; Coin.totalCollected = 10;
        LevelUp.playerLevel = 1; LevelUp.currentXP = 0.5f;
        LevelUp up = Results();
        // After 9.5 seconds the summary has played out and DungeonLevel is 2.
        Host.Seconds(9.5f);
        Assert.Equal(2, PlayerGenerator.DungeonLevel);
        Assert.Equal("60", up.kills.text);
        Assert.True(up.Ranking[1].activeSelf);
        Assert.Equal(2, LevelUp.playerLevel);
        Assert.Equal("LEVEL 2 REACHED", up.Reached.text);
        var skills = up.SkillBoard.GetComponent<SkillProgression>();
        Host.Frame();
        // Two health points and one crit point spend all three points. That enables Revert and
        // locks every Movement and Health toggle.
        skills.Health[0].isOn = skills.Health[1].isOn = skills.CritChance[0].isOn = true;
        Host.Frame();
        Assert.Equal("0", skills.points.text);
        Assert.True(skills.RevertButton.GetComponent<Button>().interactable);
        Assert.DoesNotContain(skills.Movement.Concat(skills.Health), t => t.interactable);
        skills.Revert();
        Assert.Equal("3", skills.points.text);
        Assert.False(skills.Health[0].isOn || skills.CritChance[0].isOn);
        // Next with nothing chosen shows the tip instead of moving on.
        skills.Next();
        Assert.True(skills.TIP.activeSelf);
        skills.Health[0].isOn = skills.Movement[0].isOn = skills.Strength[0].isOn = true;
        skills.Next();
        // One point each in health, movement and damage gives maxHealth 7, speed 4.5 and damage
        // from 4 to 7.
        Assert.Equal(new object[] { 7, 4.5f, 4f, 7f, 1, 1, 1 }, new object[] { PlayerTopDownController.maxHealth, PlayerTopDownController.speed,
            PlayerTopDownController.attackMinDamage, PlayerTopDownController.attackMaxDamage, SkillProgression.pointsInHealth,
            SkillProgression.pointsInMovement, SkillProgression.pointsInDamage });
        Assert.True(skills.ContinueButtons.All(b => b.activeSelf) && !skills.SkillBoard.activeSelf);
        // After Next the run counters for kills, minutes and coins are back to 0.
        Assert.Equal(0, Enemy.kills + PlayerStats.minutes + Coin.totalCollected);
        skills.Saved();
        Assert.True(skills.SavedButton.activeSelf && !skills.saveButton.GetComponent<Button>().interactable);
        MapGenerator.Level = 6;
        NextLevel.BossLevel = true;
        // Continue clears the level number and the boss flag, then loads the level scene.
        up.Continue();
        Host.Frame();
        Assert.Equal(Level, Host.scene);
        Assert.Equal(0, MapGenerator.Level);
        Assert.False(NextLevel.BossLevel);
    }

    [Fact]
    public void ASecondVisitGetsThreeNewPointsAndKeepsTheEarlierOnes()
    {
        // As the first visit left them: two points in health and none left to spend.
        SkillProgression.pointsInHealth = 2;
        SkillProgression.pointsLeft = 0;
        PlayerTopDownController.maxHealth = 8;
        // The board is shown directly, so it must restore the earlier toggles and offer three
        // fresh points.
        var skills = Results().SkillBoard.GetComponent<SkillProgression>();
        skills.gameObject.SetActive(true);
        Host.Frame();
        Assert.Equal("3", skills.points.text);
        Assert.True(skills.Health[0].isOn && skills.Health[1].isOn && skills.Health[2].interactable);
        skills.Health[2].isOn = skills.Movement[0].isOn = skills.Movement[1].isOn = true;
        skills.Next();
        Assert.Equal(3, SkillProgression.pointsInHealth);
        Assert.Equal(2, SkillProgression.pointsInMovement);
        // The third health point takes maxHealth from 8 to 9.
        Assert.Equal(9, PlayerTopDownController.maxHealth);
    }

    [Fact]
    public void RevertLeavesAFullRowLockedAndUnlocksTheFourthToggleOfARowWithThree()
    {
        // Earlier visits filled health and put three points in attack.
        SkillProgression.pointsInHealth = 4;
        SkillProgression.pointsInAttack = 3;
        var skills = Results().SkillBoard.GetComponent<SkillProgression>();
        skills.gameObject.SetActive(true);
        Host.Frame();
        // Three Movement points are spent and then reverted.
        skills.Movement[0].isOn = skills.Movement[1].isOn = skills.Movement[2].isOn = true;
        skills.Revert();
        Assert.Equal("3", skills.points.text);
        // A full Health row stays on and locked after the revert.
        Assert.True(skills.Health.All(t => t.isOn && !t.interactable));
        Assert.True(skills.Movement[0].interactable && !skills.Movement[0].isOn);
        // The Dex row holds three earlier points, so its fourth toggle is unlocked.
        Assert.True(skills.Dex[3].interactable);
    }

    [Fact]
    public void ScoreBandsGiveTheRankAndItsExperience()
    {
        // Kills, minutes, coins and death of a run for each rank, A to F.
        var runs = new[] { (100, 2, 150, false), (50, 5, 50, false), (0, 6, 0, false), (100, 0, 150, true) };
        for (int rank = 0; rank < 4; rank++)
        {
            Relaunch();
            (Enemy.kills, PlayerStats.minutes, Coin.totalCollected, PlayerStats.isDead) = runs[rank];
            LevelUp.playerLevel = 3;
            LevelUp up = Results();
            // Eight seconds let the ranking and XP settle, and exactly one rank is shown.
            Host.Seconds(8);
            Assert.Equal(rank, Array.FindIndex(up.Ranking, r => r.activeSelf));
            Assert.Single(up.Ranking, r => r.activeSelf);
            // Rank A levels up past 1 and the bar starts again from 0.
            float xp = new[] { 0f, 0.6f, 0.45f, 0.05f }[rank];
            Assert.InRange(LevelUp.currentXP, xp - 0.02f, xp + 0.02f);
        }
    }
}
