/*
 * Exercises the menu screens through Play's commands: ad start-up, where Play leads, the loading
 * text, audio switches, play-now, level select, gear world, daily quests, the upgrade shop, the
 * store packs, and the wave scaling a level gets from how it was entered. Tests seed saved state
 * with ES2 or MadLevelProfile and then call New(false). That call restarts the Start scene without
 * clearing PlayerPrefs, so the menu shows the seeded values when it loads.
 */
using System;
using System.Collections.Generic;
using MadLevelManager;
using SIS;
using TDTK;
using UnityEngine;
using Xunit;
using static Play;

public class MenuTests
{
    [Fact]
    public void TheMenuStartsTheAdsWithConsent()
    {
        // New returns everything written to the console during start-up, so the ad messages are
        // read from that output.
        string output = New();
        Assert.Contains("Ads initialised, consent True", output);
        Assert.Contains("Start Ads", output);
    }

    [Fact]
    public void PlayGoesToTheFirstLevelOnAFirstRunAndToTheLevelSelectAfterAWin()
    {
        New();
        Do("NavControl Play", "wait 0.5");
        Assert.Equal("Level 01", Engine.scene);
        // Marking the first play as done and restarting without clearing sends Play to the level
        // select instead of Level 01.
        ES2.Save<int>(1, "KeyFirstPlay");
        New(false);
        Do("NavControl Play", "wait 0.5");
        Assert.Equal("LevelSelect", Engine.scene);

        // After 0.04 seconds the load is a quarter done; 0.2 seconds later it has finished and the
        // loading text is hidden.
        Do("NavControl GotoScreen GearWorld", "wait 0.04");
        Assert.Equal("Loading 25%", Text("LoadingText"));
        Do("wait 0.2");
        Assert.Equal("GearWorld", Engine.scene);
        Assert.False(Shown("LoadingText"));
    }

    [Fact]
    public void TheMusicAndSoundSwitchesFlipIconsSavedFlagsAndVolumes()
    {
        // The wipe is done here, before seeding, and New(false) skips the wipe in New, so the
        // stored sound-off flag is read at start.
        PlayerPrefs.DeleteAll();
        ES2.Save<bool>(false, "KeySoundFx");
        New(false);
        Assert.True(Shown("SoundOff"));
        Assert.True(BgMusic.instance.Music.isPlaying);

        // Music is on at start. One switch turns it off, stores false, sets the music volume to 0
        // and stops the playing track.
        Do("MyAudioControl SetMusic");
        Assert.True(Shown("MusicOff"));
        Assert.False(Shown("MusicOn"));
        Assert.False(ES2.Load<bool>("KeyMusic"));
        Assert.Equal(0f, AudioManager.musicVolume);
        Assert.False(BgMusic.instance.Music.isPlaying);

        // A second SetMusic turns music back on at volume 0.7, and SetSound flips the seeded off
        // state to on at volume 1.
        Do("MyAudioControl SetMusic", "MyAudioControl SetSound");
        Assert.True(Shown("MusicOn"));
        Assert.True(BgMusic.instance.Music.isPlaying);
        Assert.Equal(0.7f, AudioManager.musicVolume);
        Assert.True(Shown("SoundOn"));
        Assert.True(ES2.Load<bool>("KeySoundFx"));
        Assert.Equal(1f, AudioManager.sfxVolume);
    }

    [Fact]
    public void PlayNowShowsAndLoadsTheLastUnlockedLevel()
    {
        New();
        Assert.Equal("Map 01", Text("PlayNowControl"));
        // Unlocking Level 10 makes it the last unlocked level, so the label moves from Map 01 to
        // Map 10.
        MadLevelProfile.SetLocked("Level 10", false);
        New(false);
        Assert.Equal("Map 10", Text("PlayNowControl"));
        // LvStyle is set to Quest first so the test can show that QuickPlay resets it to Campaign.
        string output = Do("LevelConfig LvStyle Quest", "PlayNowControl QuickPlay", "wait 1");
        Assert.Contains("Scene Loading loaded", output);
        Assert.Equal("Level 10", Engine.scene);
        Assert.Equal(LevelConfig.LevelType.Campaign, LevelConfig.Instance.LvStyle);
    }

    [Fact]
    public void TheLevelSelectShowsNumbersStarsAndLocksAndLoadsUnlockedLevels()
    {
        New();
        // Level 01 gets stars 1 and 2 and Level 02 is unlocked, while Level 03 stays locked and
        // refuses its click.
        MadLevelProfile.SetLevelBoolean("Level 01", "star_1", true);
        MadLevelProfile.SetLevelBoolean("Level 01", "star_2", true);
        MadLevelProfile.SetLocked("Level 02", false);
        Do("NavControl GotoScreen LevelSelect", "wait 0.5");
        Assert.Equal("1", Text("LevelItem01Text"));
        Assert.True(Shown("LevelItem01Star2"));
        Assert.False(Shown("LevelItem01Star3"));
        Assert.False(Shown("LevelItem02Lock"));
        Assert.True(Shown("LevelItem03Lock"));
        Assert.Contains("can't be clicked", Do("LevelItem03 CickBtn"));

        string output = Do("LevelItem01 CickBtn", "wait 1");
        Assert.Contains("Scene Loading loaded", output);
        Assert.Equal("Level 01", Engine.scene);

        // Back on the level select, MyLvControl QuickPlay opens the last unlocked level, Level 02.
        Do("VictoryCanvas BackToMenu", "wait 0.5", "NavControl GotoScreen LevelSelect", "wait 0.5", "MyLvControl QuickPlay", "wait 1");
        Assert.Equal("Level 02", Engine.scene);
    }

    [Fact]
    public void TheGearWorldShowsGearOrClearAndAClickLoadsThatMap()
    {
        New();
        // A completed gear map shows Clear and can't be clicked; an uncompleted one shows its gear
        // count instead.
        MadLevelProfile.SetCompleted("GearMap 03", true);
        Do("NavControl GotoScreen GearWorld", "wait 0.5");
        Assert.Equal("Clear", Text("GearItem03Text"));
        Assert.False(Clickable("GearItem03"));
        Assert.Equal("220", Text("GearItem12Text"));

        Do("GearItem12 CickBtn", "wait 1");
        Assert.Equal("GearMap 12", Engine.scene);
        Assert.Equal(LevelConfig.LevelType.GearWorld, LevelConfig.Instance.LvStyle);
        // GearMap 12 is entered with hp 14, shield 13 and gear 220, the same 220 its item
        // displayed.
        Assert.Equal((14f, 13f, 220), (LevelConfig.Instance.GearHp, LevelConfig.Instance.GearShield, LevelConfig.Instance.GearNum));
    }

    [Fact]
    public void TheDailyQuestsKeepTheirMapOnTheSameDayRollANewOneOnANewDayAndLoadIt()
    {
        New();
        // Seeds quest map 55, per-quest HP values of 1, 2 and 3, and quest 1 as done; the restart
        // falls on the same day, so these are kept.
        ES2.Save<int>(55, "KeyQuestLevel");
        ES2.Save<float>(new List<float> { 1, 2, 3 }, "KeyHPQuest");
        ES2.Save<int>(new List<int> { 0, 1, 0 }, "KeyListQuest");
        New(false);
        Assert.Equal(new[] { "300", "650", "1050" }, new[] { Text("Quest0Reward"), Text("Quest1Reward"), Text("Quest2Reward") });
        Assert.True(Shown("Quest1Done"));
        Assert.False(Clickable("Quest1"));
        Assert.False(Shown("Quest0Done"));

        Do("Quest2 ClickFc", "wait 0.5");
        Assert.Equal("GearMap 55", Engine.scene);
        Assert.Equal(LevelConfig.LevelType.Quest, LevelConfig.Instance.LvStyle);
        // Quest2 takes both HP and shield from its seeded value of 3, its 1050 reward as the gear
        // count, and 2 as its quest type.
        Assert.Equal((3f, 3f, 1050, 2), (LevelConfig.Instance.GearHp, LevelConfig.Instance.GearShield, LevelConfig.Instance.GearNum, LevelConfig.Instance.QuestType));

        // Backdating the quest time by a day makes the next start roll new quests: none done, HP
        // of 0, 8 and 28, a map from 10 to 99, and today's date.
        ES2.Save<DateTime>(DateTime.Now.AddDays(-1), "KeyQuestTime");
        New(false);
        Assert.Equal(new List<int> { 0, 0, 0 }, ES2.LoadList<int>("KeyListQuest"));
        Assert.Equal(new List<float> { 0, 8, 28 }, ES2.LoadList<float>("KeyHPQuest"));
        Assert.InRange(ES2.Load<int>("KeyQuestLevel"), 10, 99);
        Assert.Equal(DateTime.Today, ES2.Load<DateTime>("KeyQuestTime").Date);
        Assert.False(Shown("Quest1Done"));
    }

    [Fact]
    public void TheUpgradeShopSwitchesTabsAndLevelsTowersUpWithEnoughCoins()
    {
        New();
        Do("NavControl GotoScreen Upgrade", "wait 0.5");
        Assert.True(Shown("Tower1"));
        // Opening tab 3 shows Tower3, hides Tower1 and disables the tab's own button.
        Do("Tab3 CickBtn");
        Assert.True(Shown("Tower3"));
        Assert.False(Shown("Tower1"));
        Assert.False(Clickable("Tab3"));
        // The tower list wraps. Four steps back from Tower3 pass Tower0 and reach Tower7, and one
        // step forward from Tower7 returns to Tower0.
        Do("ShopControl BackTower", "ShopControl BackTower", "ShopControl BackTower", "ShopControl BackTower");
        Assert.True(Shown("Tower7"));
        Do("ShopControl NextTower");
        Assert.True(Shown("Tower0"));

        Do("Tab1 CickBtn");
        // With no coins the upgrade is refused. After 100 coins are added it costs 95, leaving 5,
        // and the next level is priced at 115 with a 20% bonus.
        Assert.Contains("Shop: Insufficient funds!", Do("Tower1 CickBtn"));
        Assert.Equal("1/50", Text("Tower1Lv"));
        DBManager.IncreaseFunds("coins", 100);
        Do("Tower1 CickBtn");
        Assert.Equal(5, DBManager.GetFunds("coins"));
        Assert.Equal("2/50", Text("Tower1Lv"));
        Assert.Equal("115", Text("Tower1Price"));
        Assert.Equal("Increase damage by\n20%", Text("Tower1Damage"));
    }

    [Fact]
    public void TheLimitedPackAndTheCashShopReachTheStoreAndAreRefusedUnpaid()
    {
        // With the limit purchase at 2, Pack2 shows and Pack0 is hidden. Both purchases reach the
        // store unpaid, so the count and the coins are unchanged.
        PlayerPrefs.DeleteAll();
        ES2.Save<int>(2, "KeyLimitPurchase");
        New(false);
        Assert.True(Shown("Pack2"));
        Assert.False(Shown("Pack0"));
        Assert.Contains("Store: limit_pack_2 was not paid", Do("LimitPackShop PurchaseItem limit_pack_2"));
        Assert.Contains("Store: gear_pack_3 was not paid", Do("ShopItem2 BuyBtnClick"));
        Assert.Equal(2, ES2.Load<int>("KeyLimitPurchase"));
        Assert.Equal(0, DBManager.GetFunds("coins"));
    }

    [Fact]
    public void PackEndShowsItsGear()
    {
        New();
        Assert.Equal("+200000", Text("PackEnd"));
    }

    [Fact]
    public void ALevelScalesItsWavesForTheWayItWasEnteredAndStopsTheMenuMusic()
    {
        New();
        Do("NavControl Play", "wait 0.5");
        // BgMusic.instance must be null or destroyed, either of which Unity's bool conversion of
        // an Object reports as false.
        Assert.False(BgMusic.instance);
        string output = Do("SpawnManager Spawn");
        Assert.Contains("Wave 1: Runner HP 124 shield 0 speed 3", output);
        Assert.Contains("Wave 1: Tank HP 372 shield 23 speed 1.5", output);
        Assert.Contains("Wave 1: +30 +5 resources", output);

        // Entered from GearItem02, the same Tank gets 396 HP and shield 25 in wave 1, instead of
        // the campaign's 372 and 23.
        Do("VictoryCanvas BackToMenu", "wait 0.5", "NavControl GotoScreen GearWorld", "wait 0.5", "GearItem02 CickBtn", "wait 1");
        Assert.Contains("Wave 1: Tank HP 396 shield 25 speed 1.5", Do("SpawnManager Spawn"));
    }
}
