/*
 * Drives the end-of-level flow through Play's command strings and checks what each step leaves
 * behind: pausing and restarting, win and loss panels, coin payouts, stars and unlocks, endless
 * scoring, the double reward, the ad notice, the end buttons and sprite depth. Most tests begin
 * with PlayFirstLevel. They then end the level with GameControl GameOver, passing true for a win
 * and false for a loss, and read texts, visibility, funds or saved flags. The waits between
 * commands let scene loads finish before anything is read.
 */
using System.Linq;
using MadLevelManager;
using SIS;
using TDTK;
using UnityEngine;
using Xunit;
using static Play;

public class LevelTests
{
    /// <summary>
    /// Clears PlayerPrefs through New and presses Play, which on a first run loads Level 01
    /// (MenuTests checks this); the half-second wait lets that load finish.
    /// </summary>
    static void PlayFirstLevel()
    {
        New();
        Do("NavControl Play", "wait 0.5");
    }

    [Fact]
    public void PauseStopsTimeResumeRestartsItAndRestartReloadsTheLevel()
    {
        PlayFirstLevel();
        Do("VictoryCanvas _PauseGame");
        Assert.Equal(0f, Time.timeScale);
        Assert.Equal(_GameState.Pause, GameControl.instance.gameState);
        Assert.True(Shown("PauseCanvas"));
        Do("VictoryCanvas _ResumeGame");
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal(_GameState.Play, GameControl.instance.gameState);
        Assert.False(Shown("PauseCanvas"));

        // Keeps the current controller so the restart can be shown to create a new one rather than
        // reuse it.
        GameControl old = GameControl.instance;
        Do("VictoryCanvas OnRestartButton", "wait 0.1");
        Assert.Equal("Level 01", Engine.scene);
        Assert.NotSame(old, GameControl.instance);
        string output = Do("GameControl GameOver true");
        // Exactly one output line may start with coins, so a single win after a restart pays once.
        Assert.Single(output.Split('\n'), l => l.StartsWith("coins"));
    }

    [Fact]
    public void ACampaignWinGivesStarsByLivesLeftUnlocksTheNextLevelAndPaysCoinsAStar()
    {
        PlayFirstLevel();
        // Lives of 25, 15 and 5 fall on either side of the 20 and 10 thresholds that RuleTests
        // pins, giving 3, 2 and 1 stars.
        int[] lives = { 25, 15, 5 }, stars = { 3, 2, 1 };
        int coins = 0;
        for (int n = 1; n <= 3; n++)
        {
            Do("GameControl playerLife " + lives[n - 1], "GameControl GameOver true");
            // The payout is (9 × (n + 1) + 55) per star. Level 1 with 3 stars pays 73 × 3 = 219,
            // level 2 with 2 stars pays 82 × 2 = 164, and level 3 with 1 star pays 91, so funds
            // end at 474.
            int paid = (9 * (n + 1) + 55) * stars[n - 1];
            coins += paid;
            Assert.Equal(paid.ToString(), Text("RewardText"));
            Assert.Equal(coins, DBManager.GetFunds("coins"));
            Assert.Equal(stars[n - 1], Enumerable.Range(1, 3).Count(s => Shown("Star" + s)));
            Assert.True(MadLevelProfile.GetLevelBoolean("Level 0" + n, "star_" + stars[n - 1]));
            Assert.False(MadLevelProfile.IsLocked("Level 0" + (n + 1)));
            // NextLevel loads the level just unlocked, so the next pass plays Level 02 and then
            // Level 03.
            Do("VictoryCanvas NextLevel", "wait 1");
        }
    }

    [Fact]
    public void WinningAGearMapPaysItsGearAndClearsItAndWinningAQuestMarksItDone()
    {
        New();
        Do("NavControl GotoScreen GearWorld", "wait 0.5", "GearItem05 CickBtn", "wait 1", "GameControl GameOver true");
        // Winning GearMap 05 pays 150, which shows on the win panel and lands in the coins
        // balance.
        Assert.Equal("150", Text("LevelTextGear"));
        Assert.Equal(150, DBManager.GetFunds("coins"));
        Do("VictoryCanvas BackToMenu", "wait 0.5");
        Assert.Equal("GearWorld", Engine.scene);
        Assert.Equal("Clear", Text("GearItem05Text"));

        // New(false) keeps the save, so the 150 coins remain and the 800 below is those 150 plus
        // the quest's 650.
        New(false);
        Do("Quest1 ClickFc", "wait 0.5", "GameControl GameOver true", "VictoryCanvas BackToMenu", "wait 1");
        Assert.Equal(800, DBManager.GetFunds("coins"));
        Assert.True(Shown("Quest1Done"));
        Assert.False(Clickable("Quest1"));
    }

    [Fact]
    public void ALossShowsTheLosePanelWithTheLevelOrQuestLabel()
    {
        PlayFirstLevel();
        Do("GameControl GameOver false");
        Assert.Equal("Level 01", Text("LevelTextlose"));
        // A gear map's lose label is its scene name, GearMap 07, not a level number.
        Do("VictoryCanvas BackToMenu", "wait 0.5", "NavControl GotoScreen GearWorld", "wait 0.5", "GearItem07 CickBtn", "wait 1", "GameControl GameOver false");
        Assert.Equal("GearMap 07", Text("LevelTextlose"));
        Do("VictoryCanvas BackToMenu", "wait 0.5");
        Assert.Equal("GearWorld", Engine.scene);

        Do("NavControl GotoScreen Start", "wait 0.5");
        string[] labels = { "Easy Quest", "Nomal Quest", "Hard Quest" };
        for (int i = 0; i < 3; i++)
        {
            // Each of Quest0 to Quest2 is lost at once, and every loss must show LoseCanvas with
            // that quest's label before returning to the menu.
            Do("Quest" + i + " ClickFc", "wait 0.5", "GameControl GameOver false");
            Assert.True(Shown("LoseCanvas"));
            Assert.Equal(labels[i], Text("LevelTextlose"));
            Do("VictoryCanvas BackToMenu", "wait 0.5");
        }
    }

    [Fact]
    public void EndingAnEndlessLevelPaysItsRewardAndReportsANewBestWave()
    {
        New();
        Do("NavControl GotoEndless Endless Medium", "wait 0.5");
        Assert.Equal(LevelConfig.LevelType.Endless, LevelConfig.Instance.LvStyle);
        // Three spawns make 3 both the current and the best wave. The Medium run reports 3 to
        // leaderboard 3 and stores its best at index 2 of HighScore.
        Do("SpawnManager Spawn", "SpawnManager Spawn", "SpawnManager Spawn");
        string output = Do("GameControl GameOver false");
        Assert.Equal(("45", "3", "3"), (Text("gearReward"), Text("currentWave"), Text("bestWave")));
        Assert.Equal(45, DBManager.GetFunds("coins"));
        Assert.Contains("Leaderboard 3: score 3 reported", output);
        Assert.Equal(3, ES2.LoadList<int>("HighScore")[2]);
        Assert.Contains("Leaderboard 3: best 3", Do("VictoryCanvas ShowLeaderboard"));
    }

    [Fact]
    public void TheDoubleRewardShowsAfterAWinAndPaysTheRewardAgain()
    {
        PlayFirstLevel();
        Assert.False(Shown("X2Obj"));
        // With 25 lives the win earns 3 stars and pays 219, as in the campaign test. ShowReward
        // then pays it again, making 438, and hides the offer.
        Do("GameControl playerLife 25", "GameControl GameOver true");
        Assert.True(Shown("X2Obj"));
        Do("VictoryCanvas ShowReward");
        Assert.Equal("219 + 219", Text("RewardText"));
        Assert.Equal(438, DBManager.GetFunds("coins"));
        Assert.False(Shown("X2Obj"));
    }

    [Fact]
    public void TheAdNoticeShowsFromTheFifthFinishedPlay()
    {
        PlayFirstLevel();
        // The play count survives restarts: plays 1 to 4 show no notice and no interstitial, while
        // play 5 shows both.
        for (int play = 1; play <= 5; play++)
        {
            Do("GameControl GameOver false");
            Assert.Equal(play >= 5, Shown("AdsText"));
            Assert.Equal(play >= 5, Do("VictoryCanvas ShowClickAds").Contains("Ad: interstitial"));
            Do("VictoryCanvas OnRestartButton", "wait 0.1");
        }
    }

    [Theory]
    [InlineData("NextLevel", "Level 02")]
    [InlineData("MenuBtn", "Start")]
    [InlineData("UpgradeBtn", "Upgrade")]
    [InlineData("GearLevelSelect", "GearWorld")]
    [InlineData("BackToMenu", "Start")]
    public void TheEndButtonsLoadTheirScenes(string button, string scene)
    {
        // Each end button is pressed in Level 01 without finishing it, and after a second the
        // named scene must be loaded.
        PlayFirstLevel();
        Do("VictoryCanvas " + button, "wait 1");
        Assert.Equal(scene, Engine.scene);
    }

    [Fact]
    public void EndLessDamageRaisesEachUnitHpMultiplierByTheCurrentWave()
    {
        New();
        // Two spawns put Endless Easy at wave 2 before EndLessDamage runs; the two unit settings
        // then hold HP multipliers of 1.5 and 2.
        Do("NavControl GotoEndless Endless Easy", "wait 0.5", "SpawnManager Spawn", "SpawnManager Spawn", "WaveCheck EndLessDamage");
        var settings = SpawnManager.instance.waveGenerator.unitSettingList;
        Assert.Equal(new[] { 1.5f, 2f }, settings.Select(s => s.HP.devMultiplier));
    }

    [Fact]
    public void TheMapSpritesSortByDepthAndTheShadowFollowsItsCreep()
    {
        PlayFirstLevel();
        Assert.Equal(new[] { -105, -112, -120 }, Enumerable.Range(0, 3).Select(i => Engine.Find("Tile" + i).GetComponent<SpriteRenderer>().sortingOrder));
        // After the creep moves to z 2 and a short wait, the shadow sits at the same x and y but
        // one unit lower in z, at 1.
        Engine.Find("Creep").transform.position = new Vector3(7, 3, 2);
        Do("wait 0.1");
        Vector3 shadow = Engine.Find("Shadow").transform.position;
        Assert.Equal((7f, 3f, 1f), (shadow.x, shadow.y, shadow.z));
    }
}
