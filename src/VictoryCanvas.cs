/*
 * Runs the end-of-level screens: on game over it picks a win or lose panel by the current
 * LevelConfig style, grants coins through DBManager, records progress with MadLevelProfile and ES2
 * keys, and counts plays to decide when ad prompts appear. Start subscribes OnGameOver to
 * GameControl's game-over event, so that method is where all result handling begins. OnGameOver
 * stores the coins it grants in AdsGear. A completed rewarded video later pays that amount a
 * second time through ShowReward, DoneReward and GetReward. The remaining public methods are
 * button handlers for pausing, restarting, leaderboards and scene changes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Firebase.Analytics;
using MadLevelManager;
using SIS;
using TDTK;
using UnityEngine;
using UnityEngine.UI;

public class VictoryCanvas : MonoBehaviour
{
    /// <summary>
    /// Set in Awake so other scripts can reach this canvas.
    /// </summary>
    public static VictoryCanvas Instance;

    public GameObject VicCanvas;
    public GameObject GearCanvas;
    public GameObject EndLessCanvas;
    public GameObject LoseCanvas;
    public GameObject PauseCanvas;
    public List<GameObject> StarList;
    public Text RewardText;
    public Text LevelText;
    public Text LevelTextlose;
    public Text LevelTextGear;
    public int StarNum;
    public GameObject AdsText;
    public int ScoreNum = 3;
    /// <summary>
    /// Scene that BackToMenu loads; it starts as "Start" and becomes "GearWorld" after a gear-world
    /// win or loss.
    /// </summary>
    private string NameMenu = "Start";
    [Header("Endless ui")]
    public Text currentWave;
    public Text bestWave;
    public Text gearReward;
    /// <summary>
    /// Leaderboard id: 1 to 5 for the five endless difficulties, 0 for any other level name;
    /// computed once in Start.
    /// </summary>
    private int EndlessID;

    [Header("x2 Reward")]
    public GameObject X2Obj;
    /// <summary>
    /// AdsGear holds the coins granted on this game over, so a completed rewarded video can grant
    /// the same amount again.
    /// </summary>
    bool AdsDone;
    int AdsGear;

    void Awake()
    {
        Instance = this;
    }

    void Start()
    {
        AdsText.SetActive(false);
        EndlessID = GetEndlessID(MadLevel.currentLevelName);
        X2Obj.SetActive(false);
        // OnGameOver runs only through this subscription, which needs GameControl.instance to
        // exist by this Start.
        GameControl.instance.onGameOverE += OnGameOver;
    }

    /// <summary>
    /// Branches first on win or loss, then on LevelConfig style; with no LevelConfig in the scene
    /// it falls back to the campaign-style win or the plain lose panel. Every path ends with the
    /// play counter update below.
    /// </summary>
    public void OnGameOver(bool Win)
    {
        if (Win)
        {
            checkReward();

            // Tops the spin count up to 5 after any win; counts already at 5 or more stay
            // unchanged.
            if (ES2.Load<int>("KeySpinNum") < 5)
            {
                ES2.Save<int>(5, "KeySpinNum");
            }


            ES2.Save<int>(1, "KeyFirstPlay");
            if (LevelConfig.Instance)
            {
                if (LevelConfig.Instance.LvStyle == LevelConfig.LevelType.GearWorld)
                {
                    GearCanvas.SetActive(true);
                    NameMenu = "GearWorld";
                    // gear game

                    MadLevelProfile.SetLevelBoolean(MadLevel.currentLevelName, "star_1", true);
                    MadLevelProfile.SetCompleted(MadLevel.currentLevelName, true);
                    // Gear-world wins pay the level's fixed GearNum rather than a star-based
                    // amount.
                    int GearReward = LevelConfig.Instance.GearNum;
                    AdsGear = GearReward;
                    LevelTextGear.text = GearReward.ToString();
                    DBManager.IncreaseFunds("coins", GearReward);
                }
                else if (LevelConfig.Instance.LvStyle == LevelConfig.LevelType.Quest)
                {
                    GearCanvas.SetActive(true);
                    // Slot QuestType in the saved quest list is set to 1 to mark that quest
                    // cleared; the list must already hold that index.
                    List<int> ListQuest = ES2.LoadList<int>("KeyListQuest");
                    ListQuest[LevelConfig.Instance.QuestType] = 1;
                    ES2.Save<int>(ListQuest, "KeyListQuest");
                    int GearReward = LevelConfig.Instance.GearNum;
                    AdsGear = GearReward;
                    LevelTextGear.text = GearReward.ToString();
                    DBManager.IncreaseFunds("coins", GearReward);
                    // quest
                }
                else if (LevelConfig.Instance.LvStyle == LevelConfig.LevelType.Campaign)
                {
                    VicCanvas.SetActive(true);
                    int currentlife = GameControl.GetPlayerLife();
                    // Unlocks the next level before stars are awarded; AddStar then sets AdsGear
                    // from the remaining player life.
                    MadLevelProfile.SetLocked(MadLevel.GetNextLevelName(), false);
                    LevelText.text = MadLevel.currentLevelName;
                AddStar(currentlife);
                }
            }
            else
            {
                Debug.Log("victory Debug");
                VicCanvas.SetActive(true);
                int currentlife = GameControl.GetPlayerLife();
                MadLevelProfile.SetLocked(MadLevel.GetNextLevelName(), false);
                LevelText.text = MadLevel.currentLevelName;
                AddStar(currentlife);
            }
        }
        else
        {
            if (LevelConfig.Instance)
            {
                if (LevelConfig.Instance.LvStyle == LevelConfig.LevelType.Campaign)
                {
                    LoseCanvas.SetActive(true);
                    LevelTextlose.text = MadLevel.currentLevelName;
                    
                    Debug.Log("campaign thua");
                }
                else if (LevelConfig.Instance.LvStyle == LevelConfig.LevelType.Endless)
                {
                    // In endless mode, game over is the normal end, and this is the only losing
                    // branch that offers the x2 reward.
                    checkReward();

                    EndLessCanvas.SetActive(true);
                    // endless Done

                    //calculate reward
                    gearReward.text = GetEndlessReward(MadLevel.currentLevelName).ToString();
                    // Difficulty rate times waves reached, e.g. Endless Hard ending on wave 7
                    // gives 22 × 7 = 154 coins.
                    AdsGear = GetEndlessReward(MadLevel.currentLevelName);
                    FirebaseAnalytics.LogEvent("EndlessDone", MadLevel.currentLevelName, AdsGear);
                    //add Gear
                    DBManager.IncreaseFunds("coins", GetEndlessReward(MadLevel.currentLevelName));
                    //Show Text
                    currentWave.text = GetCurrentWave().ToString();
                    // GetBestWave also saves a new record and submits it to the leaderboard as a
                    // side effect.
                    bestWave.text = GetBestWave(MadLevel.currentLevelName).ToString();
                    Debug.Log("Endless Done !!!");
                }
                else if (LevelConfig.Instance.LvStyle == LevelConfig.LevelType.GearWorld)
                {
                    LoseCanvas.SetActive(true);
                    LevelTextlose.text = MadLevel.currentLevelName;
                    NameMenu = "GearWorld";
                    Debug.Log("gear lose !!!");
                }
                else if (LevelConfig.Instance.LvStyle == LevelConfig.LevelType.Quest)
                {
                    LoseCanvas.SetActive(true);
                    // QuestType values other than 0, 1 or 2 leave the label unchanged.
                    switch (LevelConfig.Instance.QuestType) {
                        case 0:
                            LevelTextlose.text = "Easy Quest";
                            break;
                        case 1: 
                            LevelTextlose.text = "Nomal Quest";
                            break;
                        case 2: 
                            LevelTextlose.text = "Hard Quest";
                            break;
                    }
                    Debug.Log("quest lose !!!");

                    // quest gameover
                }
            }
            else
            {
                LoseCanvas.SetActive(true);
                LevelTextlose.text = MadLevel.currentLevelName;
                Debug.Log("thua");
            }
        }

        //ads counter
        int PlayCounter = ES2.Load<int>("KeyPlayTime");
        PlayCounter++;
        Debug.Log("PlayTime " + PlayCounter.ToString());
        ES2.Save<int>(PlayCounter, "KeyPlayTime");
        FirebaseAnalytics.LogEvent("PlayTime", "Play", PlayCounter);


        // From the fifth finished game on, AdsText shows only when the "Ads" key exists and holds
        // 0; below that count it keeps its state, hidden since Start.
        if (PlayCounter > 4)
        {
            if (ES2.Exists("Ads"))
            {
                if (ES2.Load<int>("Ads") == 0)
                {
                    AdsText.SetActive(true);
                }
                else
                {
                    AdsText.SetActive(false);
                }
            }
            else
            {
                AdsText.SetActive(false);
            }
        }
        
    }

    /// <summary>
    /// Shows the x2 button only if a rewarded video can play right now; otherwise it stays hidden
    /// as set in Start.
    /// </summary>
    void checkReward()
    {
        if (Advertisements.Instance.IsRewardVideoAvailable())
        {
            Debug.Log("check true");
            X2Obj.SetActive(true);
        }
        else
        {
            Debug.Log("check false");
        }
    }

    /// <summary>
    /// Button handler; DoneReward runs when the video closes.
    /// </summary>
    public void ShowReward()
    {
        Advertisements.Instance.ShowRewardedVideo(DoneReward);
    }
    void DoneReward(bool completed, string advertiser)
    {
        Debug.Log("Closed rewarded from: " + advertiser + " -> Completed " + completed);
        GleyMobileAds.ScreenWriter.Write("Closed rewarded from: " + advertiser + " -> Completed " + completed);
        // Only a fully watched video pays out, and hiding X2Obj removes the button after that
        // payout.
        if (completed)
        {
            GetReward();
            X2Obj.SetActive(false);
        }
    }

    /// <summary>
    /// Grants AdsGear a second time and shows it as "N + N" on the panel for the current style; it
    /// reads LevelConfig.Instance directly, so one must be present.
    /// </summary>
    void GetReward() {
        if (LevelConfig.Instance.LvStyle == LevelConfig.LevelType.Campaign)
        {
            RewardText.text = AdsGear.ToString() + " + " + AdsGear.ToString();
            DBManager.IncreaseFunds("coins", AdsGear);
        }
        else if (LevelConfig.Instance.LvStyle == LevelConfig.LevelType.GearWorld)
        {
            LevelTextGear.text = AdsGear.ToString() + " + " + AdsGear.ToString();
            DBManager.IncreaseFunds("coins", AdsGear);
        }
        else if (LevelConfig.Instance.LvStyle == LevelConfig.LevelType.Quest)
        {
            LevelTextGear.text = AdsGear.ToString() + " + " + AdsGear.ToString();
            DBManager.IncreaseFunds("coins", AdsGear);

        }
        else if (LevelConfig.Instance.LvStyle == LevelConfig.LevelType.Endless)
        {
            gearReward.text = AdsGear.ToString() + " + " + AdsGear.ToString();
            DBManager.IncreaseFunds("coins", AdsGear);
        }

    }

    /// <summary>
    /// Turns SpawnManager's wave ID into the number shown to the player, so an ID of 6 displays as
    /// wave 7.
    /// </summary>
    int GetCurrentWave()
    {
        return SpawnManager.GetCurrentWaveID() + 1;
    }

    /// <summary>
    /// Looks up the stored best for one of the five endless difficulties in the "HighScore" list
    /// (slots 0 to 4). If the current wave beats it, the new value is written back, saved and
    /// submitted to the leaderboard with EndlessID. Returns the best after any update, e.g. stored
    /// 12 with current 15 gives 15.
    /// </summary>
    int GetBestWave(string LvName)
    {
        int BestWave = 0;
        int ListId = 0;
        // The saved list must hold at least five entries for the indexes used below.
        List<int> BestWaveList = ES2.LoadList<int>("HighScore");


        switch (LvName)
        {
            case "Endless Easy":
                BestWave = BestWaveList[0];
                ListId = 0;
                break;
            case "Endless Nomal":
                BestWave = BestWaveList[1];
                ListId = 1;
                break;
            case "Endless Medium":
                BestWave = BestWaveList[2];
                ListId = 2;
                break;
            case "Endless Hard":
                BestWave = BestWaveList[3];
                ListId = 3;
                break;
            case "Endless Hell":
                BestWave = BestWaveList[4];
                ListId = 4;
                break;
        }

        if (GetCurrentWave() > BestWave)
        {
            BestWaveList[ListId] = GetCurrentWave();
            BestWave = GetCurrentWave();
            ES2.Save<int>(BestWaveList, "HighScore");
            if (GoogleControl.Instance)
            {
                GoogleControl.Instance.SetHighScore(GetCurrentWave(), EndlessID);
            }
        }
        return BestWave;
    }

    /// <summary>
    /// Leaderboard ids run one above the HighScore slot used for the same difficulty.
    /// </summary>
    int GetEndlessID(string LvName)
    {
        int LvID = 0;
        switch (LvName)
        {
            case "Endless Easy":
                LvID = 1;
                break;
            case "Endless Nomal":
                LvID = 2;
                break;
            case "Endless Medium":
                LvID = 3;
                break;
            case "Endless Hard":
                LvID = 4;
                break;
            case "Endless Hell":
                LvID = 5;
                break;
        }
        return LvID;

    }

    /// <summary>
    /// Per-wave coin rate by difficulty; any other name uses the default of 10 per wave.
    /// </summary>
    int GetEndlessReward(string LvName)
    {
        int Rwd = 10;
        switch (LvName)
        {
            case "Endless Easy":
                Rwd = 4;
                break;
            case "Endless Nomal":
                Rwd = 8;
                break;
            case "Endless Medium":
                Rwd = 15;
                break;
            case "Endless Hard":
                Rwd = 22;
                break;
            case "Endless Hell":
                Rwd = 30;
                break;
        }
        return Rwd * GetCurrentWave();
    }

    /// <summary>
    /// Resets timeScale to 1 so the menu does not open frozen, then uses LoadingScene when present
    /// and otherwise loads through MadLevel directly.
    /// </summary>
    public void BackToMenu()
    {
        Time.timeScale = 1;
        AudioController.PlayMusic("BtnClick", 1, 0, 0);
        if (LoadingScene.Instance)
        {
            LoadingScene.Instance.LoadSceneByName(NameMenu);
        }
        else
        {
            MadLevel.LoadLevelByName(NameMenu);
        }


    }

    /// <summary>
    /// Awards stars from the player's remaining life: below 10 gives one, 10 to 19 two, 20 or more
    /// three, each saved to MadLevelProfile with completion. Coins are the level's base gear times
    /// stars, e.g. "Level 3" (base 91) with 15 life gives 2 × 91 = 182.
    /// </summary>
    public void AddStar(int Score)
    {
        if (Score < 10)
        {
            StarList[0].SetActive(true);
            MadLevelProfile.SetLevelBoolean(MadLevel.currentLevelName, "star_1", true);
            MadLevelProfile.SetCompleted(MadLevel.currentLevelName, true);
            StarNum = 1;
        }
        else if (Score >= 10 && Score < 20)
        {
            StarList[0].SetActive(true);
            StarList[1].SetActive(true);
            StarNum = 2;
            MadLevelProfile.SetLevelBoolean(MadLevel.currentLevelName, "star_1", true);
            MadLevelProfile.SetLevelBoolean(MadLevel.currentLevelName, "star_2", true);
            MadLevelProfile.SetCompleted(MadLevel.currentLevelName, true);
        }
        else if (Score >= 20)
        {
            StarList[0].SetActive(true);
            StarList[1].SetActive(true);
            StarList[2].SetActive(true);
            StarNum = 3;
            MadLevelProfile.SetLevelBoolean(MadLevel.currentLevelName, "star_1", true);
            MadLevelProfile.SetLevelBoolean(MadLevel.currentLevelName, "star_2", true);
            MadLevelProfile.SetLevelBoolean(MadLevel.currentLevelName, "star_3", true);
            MadLevelProfile.SetCompleted(MadLevel.currentLevelName, true);
        }



        int GearReward = GetGear(MadLevel.currentLevelName) * StarNum;
        AdsGear = GearReward;
        DBManager.IncreaseFunds("coins", GearReward);
        RewardText.text = GearReward.ToString();
    }

    /// <summary>
    /// Adds 9 for each count from 0 to the level number inclusive, then 55, i.e. 9 × (n + 1) + 55;
    /// level 3 gives 36 + 55 = 91.
    /// </summary>
    int GetGear(string _LevelName)
    {
        int Gear = 0;
        int LastString = GetLastString(_LevelName);
        for (int i = 0; i <= LastString; i++)
        {
            Gear = Gear + 9;
        }
        Gear = Gear + 55;
        return Gear;
    }



    IEnumerator WaitAndShowAds(float Delay)
    {
        yield return new WaitForSeconds(Delay);
    }
    /// <summary>
    /// Shows an interstitial only after more than four finished games, when the "Ads" key exists
    /// and equals 0 and an interstitial is loaded; other cases just log.
    /// </summary>
    public void ShowClickAds()
    {
        int PlayCounter = ES2.Load<int>("KeyPlayTime");
        if (PlayCounter > 4)
        {
            if (ES2.Exists("Ads"))
            {
                if (ES2.Load<int>("Ads") == 0)
                {
                    if (Advertisements.Instance.IsInterstitialAvailable())
                    {
                        Advertisements.Instance.ShowInterstitial();
                    }
                    //check key ads
                    Debug.Log("Co key ads = 0");
                }
                else
                {
                    //check key ads
                    Debug.Log("Co key ads = 1");
                }
            }
            else
            {
                Debug.Log("k co key ads");
            }
        }

    }

    /// <summary>
    /// Takes the text after the first space, so names need the form "word number"; a name with no
    /// space or a non-numeric second part throws.
    /// </summary>
    int GetLastString(string NameLv)
    {
        string[] parts = NameLv.Split(' ');
        return int.Parse(parts[1]);
    }

    public void _PauseGame()
    {
        GameControl.PauseGame();
        PauseCanvas.gameObject.SetActive(true);
    }

    /// <summary>
    /// Undoes the pause by restoring the Play state and normal time scale.
    /// </summary>
    public void _ResumeGame()
    {
        GameControl.instance.gameState = _GameState.Play;
        Time.timeScale = 1;
        PauseCanvas.gameObject.SetActive(false);
    }

    public void OnRestartButton()
    {
        GameControl.RestartScene();
    }

    /// <summary>
    /// Hands the target scene to StartLoading and loads the "Loading" scene additively; the next
    /// level is always played as Campaign.
    /// </summary>
    public void NextLevel()
    {
        StartLoading.LevelLoad = MadLevel.GetNextLevelName();
        

        if (LevelConfig.Instance)
        {
            LevelConfig.Instance.LvStyle = LevelConfig.LevelType.Campaign;
        }

        Time.timeScale = 1;
        Application.LoadLevelAdditiveAsync("Loading");
    }

    /// <summary>
    /// Same loading handoff as NextLevel, aimed at the main menu; UpgradeBtn and GearLevelSelect
    /// follow the same pattern.
    /// </summary>
    public void MenuBtn()
    {
        StartLoading.LevelLoad = "Start";
        Time.timeScale = 1;
        Application.LoadLevelAdditiveAsync("Loading");
    }

    public void UpgradeBtn()
    {
        StartLoading.LevelLoad = "Upgrade";
        Time.timeScale = 1;
        Application.LoadLevelAdditiveAsync("Loading");
    }

    public void GearLevelSelect()
    {
        StartLoading.LevelLoad = "GearWorld";
        Time.timeScale = 1;
        Application.LoadLevelAdditiveAsync("Loading");
    }

    /// <summary>
    /// Opens the leaderboard for the current endless difficulty; non-endless levels pass EndlessID
    /// 0.
    /// </summary>
    public void ShowLeaderboard()
    {
        if (GoogleControl.Instance)
        {
            GoogleControl.Instance.ShowOneLeadboard(EndlessID);
        }
    }

}
