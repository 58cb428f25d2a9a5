/*
 * Pins the game's numeric rules: shop prices and bonus texts per tower level, quest strengths and
 * rewards, wave scaling bands, star thresholds, endless payouts, best-wave reporting, and
 * level-name padding. Each test seeds state through ES2, MadLevelProfile or LevelConfig, then
 * starts or enters a scene and compares exact values.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MadLevelManager;
using TDTK;
using UnityEngine;
using Xunit;
using static Play;

public class RuleTests
{
    [Fact]
    public void ShopPricesAndBonusesFollowEachTowerKindAndStopAtLevelFifty()
    {
        New();
        // Stored levels 49 and 50 show as 50/50 and MAX, so the label runs one above the stored
        // value, and only the stored 50 is locked.
        ES2.Save<int>(new List<int> { 3, 3, 2, 0, 0, 50, 49, 1 }, "TowerLevel");
        ES2.Save<int>(2, "KeyLimitPurchase");
        Do("NavControl GotoScreen Upgrade", "wait 0.5");
        Assert.Equal(("675", "speed up the gold machine by 4%"), (Text("Tower0Price"), Text("Tower0Damage")));
        Assert.Equal(("275", "Increase damage by\n40% +100%"), (Text("Tower1Price"), Text("Tower1Damage")));
        Assert.Equal(("245", "Increase slow Power by 4.5%"), (Text("Tower2Price"), Text("Tower2Damage")));
        Assert.Equal("Increase damage by\n10% +100%", Text("Tower3Damage"));
        Assert.Equal("Increase damage by\n10%", Text("Tower4Damage"));
        Assert.Equal(("465", "Increase damage by\n200%"), (Text("Tower7Price"), Text("Tower7Damage")));
        Assert.Equal(("MAX", "MAX"), (Text("Tower5Lv"), Text("Tower5Price")));
        Assert.False(Clickable("Tower5"));
        Assert.Equal(("50/50", "120435"), (Text("Tower6Lv"), Text("Tower6Price")));
        Assert.True(Clickable("Tower6"));
    }

    [Fact]
    public void QuestStrengthsFollowTheLastUnlockedLevelRewardsScaleWithStarsAndAnyDateChangeResets()
    {
        New();
        MadLevelProfile.SetLocked("Level 03", false);
        // Every level in Level Group gets all three stars, with Level 03 as the last unlocked
        // level.
        foreach (string level in MadLevel.GetAllLevelNames(MadLevel.Type.Level, "Level Group"))
            for (int star = 1; star <= 3; star++) MadLevelProfile.SetLevelBoolean(level, "star_" + star, true);
        // A date a day ahead still counts as a change, so the quests are rerolled.
        ES2.Save<DateTime>(DateTime.Now.AddDays(1), "KeyQuestTime");
        New(false);
        Assert.Equal(new List<float> { 6, 16, 36 }, ES2.LoadList<float>("KeyHPQuest"));
        // Full stars scale quest rewards by 1.5: the 300, 650 and 1050 that MenuTests sees with no
        // stars become 450, 975 and 1575.
        Assert.Equal(new[] { "450", "975", "1575" }, new[] { Text("Quest0Reward"), Text("Quest1Reward"), Text("Quest2Reward") });
    }

    [Fact]
    public void WavesScaleByTheirBandAndTheFirstResourceGainDoubles()
    {
        New();
        // Configures a gear-world style with gear hp 1 and shield 2. The waves are 40 identical
        // ones with HP and shield of 100 and resource gains of 15 and 5.
        LevelConfig.Instance.LvStyle = LevelConfig.LevelType.GearWorld;
        LevelConfig.Instance.GearHp = 1;
        LevelConfig.Instance.GearShield = 2;
        var spawn = new GameObject("Spawn").AddComponent<SpawnManager>();
        spawn.waveList = Enumerable.Range(0, 40).Select(i => new Wave
        {
            rscGainList = new List<int> { 15, 5 },
            subWaveList = new List<SubWave> { new SubWave { overrideHP = 100, overrideShield = 100 } },
        }).ToList();
        new GameObject("Check").AddComponent<WaveCheck>();
        // One frame lets WaveCheck act on the list before it is read.
        Engine.Frame();
        int[] waves = { 8, 9, 18, 19, 28, 29, 38, 39 };
        // Values change between waves 8 and 9 and again at 19, 29 and 39, while the pairs 9 and
        // 18, 19 and 28, and 29 and 38 agree. HP runs 108, then 125, 150, 180 and 200.
        Assert.Equal(new[] { 108f, 125, 125, 150, 150, 180, 180, 200 }, waves.Select(i => spawn.waveList[i].subWaveList[0].overrideHP));
        Assert.Equal(new[] { 116f, 150, 150, 200, 200, 260, 260, 300 }, waves.Select(i => spawn.waveList[i].subWaveList[0].overrideShield));
        // Only the first resource gain doubles, from 15 to 30; the second stays at 5.
        Assert.Equal(new List<int> { 30, 5 }, spawn.waveList[39].rscGainList);
    }

    [Fact]
    public void StarsChangeAtTenAndTwentyLives()
    {
        New();
        Do("NavControl Play", "wait 0.5");
        // 9 lives give 1 star, 10 to 19 lives give 2, and 20 lives give 3.
        Assert.Equal(new[] { 1, 2, 2, 3 }, new[] { 9, 10, 19, 20 }.Select(life =>
        {
            Do("VictoryCanvas AddStar " + life);
            return VictoryCanvas.Instance.StarNum;
        }));
    }

    [Fact]
    public void EachEndlessLevelPaysItsRateAndABestWaveIsReportedOnlyWhenBeaten()
    {
        New();
        // Only the fifth endless level starts with a best of 2, so reaching wave 2 beats the first
        // four and merely ties the fifth.
        ES2.Save<int>(new List<int> { 0, 0, 0, 0, 2 }, "HighScore");
        int[] rates = { 4, 8, 15, 22, 30 };
        for (int i = 0; i < 5; i++)
        {
            string output = Do("NavControl GotoEndless " + Scenes.Endless[i], "wait 0.5", "SpawnManager Spawn", "SpawnManager Spawn", "GameControl GameOver false");
            // Two waves pay twice the level's rate, for example 2 × 15 = 30 for the third endless
            // level.
            Assert.Equal((2 * rates[i]).ToString(), Text("gearReward"));
            Assert.Equal(i < 4, output.Contains("score 2 reported"));
            Assert.Equal("2", Text("bestWave"));
            Do("VictoryCanvas BackToMenu", "wait 0.5");
        }
        Assert.Equal(new List<int> { 2, 2, 2, 2, 2 }, ES2.LoadList<int>("HighScore"));
    }

    [Fact]
    public void LevelNamesArePaddedToTwoDigitsAndOnlyCampaignLookupsAreOneBased()
    {
        New();
        // Campaign HP and shield lookups take level numbers starting at 1, while endless lookups
        // take indices starting at 0.
        Assert.Equal((3f, 11f, 10f, 25f), (LevelConfig.Instance.GetHpConfig(1), LevelConfig.Instance.GetShieldConfig(10),
            LevelConfig.Instance.GetHpEndLess(0), LevelConfig.Instance.GetShieldEndless(4)));
        Do("NavControl GotoScreen LevelSelect", "wait 0.5");
        // Index 8 names the ninth level, and numbers below 10 are padded with a leading zero.
        Assert.Equal(("Level 09", "Level 10"), (MyLvControl.Instance.GetLvName(8), MyLvControl.Instance.GetLvName(9)));
        Do("NavControl GotoScreen GearWorld", "wait 0.5");
        Assert.Equal(("GearMap 09", "GearMap 10"), (GearWorldControl.Instance.GetLvName(8), GearWorldControl.Instance.GetLvName(9)));
        // Saved quest map 5 loads as GearMap 05.
        ES2.Save<int>(5, "KeyQuestLevel");
        Do("NavControl GotoScreen Start", "wait 0.5", "Quest0 ClickFc", "wait 0.5");
        Assert.Equal("GearMap 05", Engine.scene);
    }
}
