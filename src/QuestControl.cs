/*
 * Runs a daily set of three gear quests. Start loads the saved completion flags and, 0.3 s later,
 * DailyCheck compares today's date with the saved "KeyQuestTime". On a new day or first run it
 * clears the saved quest map, lets StartQuest roll a new map with three HP values, and clears the
 * flags. Each QuestItem then gets its reward text and done state. GotoLevel copies the chosen
 * quest's values into LevelConfig and loads the quest map.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;
using TDTK;

public class QuestControl : MonoBehaviour {
    public static QuestControl Instance;
    public List<QuestItem> questItems;
    public Text NumgearTxt;
    int NumGearGift;
    public GameObject CollectText;

    DateTime _Lasttime;
    DateTime _NowTime;

    /// <summary>
    /// Completion flag per quest index, 0 meaning not done; DailyCheck writes indices 0 to 2, so
    /// the saved list needs at least three entries.
    /// </summary>
    List<int> ListQuest;

    int CurrentHp;


    int StartGearGift = 1500;
    /// <summary>
    /// StartQuest replaces this with the saved or newly rolled map number before GetLvName uses it.
    /// </summary>
    int LevelQuest = 43;

    // Use this for initialization

    void Awake()
    {
        Instance = this;
    }

    void Start () {


        ListQuest = ES2.LoadList<int>("KeyListQuest");
		StartCoroutine (DelayCheckQuest ());   
    }

 

    void SaveHpShieldNum()
    {
     
    }

    public void GotoLevel(int ID)
    {
        List<float> ListHpQuest = ES2.LoadList<float>("KeyHPQuest");
        Debug.Log(ID);
        if (LevelConfig.Instance)
        {
            LevelConfig.Instance.LvStyle = LevelConfig.LevelType.Quest;
            // HP and shield are both read from the same saved entry for this quest.
            LevelConfig.Instance.GearHp = ListHpQuest[ID];
            LevelConfig.Instance.GearShield = ListHpQuest[ID];
            LevelConfig.Instance.GearNum = GetGearReward(ID);
            LevelConfig.Instance.QuestType = ID;

        }
        Time.timeScale = 1;
        AudioController.PlayMusic("BtnClick", 1, 0, 0);

        if (LoadingScene.Instance)
        {
            LoadingScene.Instance.LoadSceneByName(GetLvName());
        }
        else
        {
            MadLevelManager.MadLevel.LoadLevelByName(GetLvName());
        }
        
    }

    /// <summary>
    /// 43 gives "GearMap 43"; a value below 10 is padded, e.g. "GearMap 07".
    /// </summary>
    string GetLvName()
    {
        string TypeName = string.Empty;

        if (LevelQuest > 9)
        {
            TypeName = "GearMap " + LevelQuest;
        }
        else
        {
            TypeName = "GearMap 0" + LevelQuest;
        }

        return TypeName;
    }


    /// <summary>
    /// The base is the campaign HP of the last unlocked level. With a base of 20, quest 0 gets 15,
    /// quest 1 gets 25 and quest 2 gets 45; a base below 5 makes quest 0 clamp to 0. Any other ID,
    /// or a missing LevelConfig, yields 0.
    /// </summary>
    float GetShieldHpNum(int ID)
    {
        float Num = 0;
        float CurrentNum = 0;

        if (LevelConfig.Instance)
        {
            CurrentNum = LevelConfig.Instance.GetHpConfig(GetLastLvNum());
            switch (ID)
            {
                case 0:
                    Num = CurrentNum - 5;
                    if(Num < 0)
                    {
                        Num = 0; 
                    }
                    break;

                case 1:
                    Num = CurrentNum + 5;
                    break;

                case 2:
                    Num = CurrentNum + 25;
                    break;
            }
        }

        return Num;
    }

    /// <summary>
    /// Base gear is 300, 650 or 1050 for quests 0, 1 and 2, scaled by stars in GetGearIap; any
    /// other ID gives 0.
    /// </summary>
    int GetGearReward(int ID)
    {
        int Num = 0;
        switch (ID)
        {
            case 0:
                Num = GetGearIap(300);
                break;

            case 1:
                Num = GetGearIap(650);
                break;

            case 2:
                Num = GetGearIap(1050);
                break;
        }
        return Num;
    }

    void DailyCheck()
    {
        if (ES2.Exists("KeyQuestTime"))
        {
            _Lasttime = ES2.Load<System.DateTime>("KeyQuestTime");
            _NowTime = System.DateTime.Now;

            // Only the calendar dates are compared, so 23:59 and 00:01 the next day already differ
            // by one day; a negative difference from a clock set back also counts.
            double DeltaDay = (_NowTime.Date - _Lasttime.Date).TotalDays;

            if (DeltaDay != 0)
            {             
                ES2.Save<System.DateTime>(System.DateTime.Now, "KeyQuestTime");
                // Zeroing "KeyQuestLevel" before StartQuest makes it roll a new map instead of
                // reusing the saved one.
                ES2.Save<int>(0, "KeyQuestLevel");
                StartQuest();
                ListQuest[0] = 0;
                ListQuest[1] = 0;
                ListQuest[2] = 0;
                ES2.Save<int>(ListQuest, "KeyListQuest");
                Debug.Log("vao trong check");
            }
            else
            {
                StartQuest();
                Debug.Log(" deltatime = 0 ");
            }

            Debug.Log("Day Demo " + DeltaDay);
        }
        else
        {
            ES2.Save<System.DateTime>(System.DateTime.Now, "KeyQuestTime");
            ES2.Save<int>(0, "KeyQuestLevel");
            StartQuest();
            ListQuest[0] = 0;
            ListQuest[1] = 0;
            ListQuest[2] = 0;
            ES2.Save<int>(ListQuest, "KeyListQuest");
            Debug.Log("chua co key day time");
        }
    }

    void StartQuest()
    {
        int num = ES2.Load<int>("KeyQuestLevel");

        List<float> ListHpQuest = ES2.LoadList<float>("KeyHPQuest");

        // 0 means no quest map has been rolled since the last reset.
        if (num == 0)
        {
            Debug.Log("Vao start quest");
            // Integer Random.Range excludes the maximum, so the map number is 10 to 99.
            int rand = UnityEngine.Random.Range(10, 100);
            ES2.Save<int>(rand, "KeyQuestLevel");
            LevelQuest = rand;

            ListHpQuest[0] = GetShieldHpNum(0);
            ListHpQuest[1] = GetShieldHpNum(1);
            ListHpQuest[2] = GetShieldHpNum(2);
            // This overwrites the first three entries of the saved "KeyHPQuest" list, so that list
            // must already hold three values.
            ES2.Save<float>(ListHpQuest, "KeyHPQuest");
   
        }
        else
        {
            LevelQuest = num;
        }

        Debug.Log("DebugLevel " + LevelQuest);
    }

	IEnumerator DelayCheckQuest()
	{
		yield return new WaitForSeconds (0.3f);
		DailyCheck ();
		for(int i = 0; i< questItems.Count;i++)
		{
			questItems[i].GearReward.text = GetGearReward(i).ToString();
			// A nonzero flag marks the quest as done: its button is disabled and its go image
			// hidden.
			if(ListQuest[i] == 0)
			{
				questItems[i].DoneStatus.SetActive(false);
			}
			else
			{
				questItems[i].DoneStatus.SetActive(true);
				questItems[i].QuestBtn.interactable = false;
				questItems[i].GoImage.SetActive(false);
			}
		}
		
	}

    /// <summary>
    /// Counts set star flags over every level in the group, then adds five times GearNum scaled by
    /// stars / 300 in floating point. For example, 300 gear with 60 stars gives 300 + 5 × 300 × 0.2
    /// = 600.
    /// </summary>
    int GetGearIap(int GearNum)
    {
        string groupName = "Level Group";
        string[] allLevels = MadLevelManager.MadLevel.GetAllLevelNames(MadLevelManager.MadLevel.Type.Level, groupName);
        int StarNum = 0;
        for (int i = 0; i < allLevels.Length; i++)
        {
            if (MadLevelManager.MadLevelProfile.GetLevelBoolean(allLevels[i], "star_1"))
            {
                StarNum++;
            }
            if (MadLevelManager.MadLevelProfile.GetLevelBoolean(allLevels[i], "star_2"))
            {
                StarNum++;
            }
            if (MadLevelManager.MadLevelProfile.GetLevelBoolean(allLevels[i], "star_3"))
            {
                StarNum++;
            }
        }
        return Mathf.RoundToInt(GearNum + 5 * (GearNum * ((float)StarNum / 300)));
    }

    /// <summary>
    /// "Level 12" yields 12, which GetHpConfig treats as a 1-based level number.
    /// </summary>
    int GetLastLvNum()
    {
        string LastLv = MadLevelManager.MadLevel.FindLastUnlockedLevelName("Level Group");

        string[] whole_word = LastLv.Split(' ');

        return int.Parse(whole_word[1]);
    }

}
