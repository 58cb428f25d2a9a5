/*
 * Builds the campaign level-select list from MadLevel data for "Level Group". Start reads the last
 * unlocked level, shows its number, scrolls toward it and calls ListInit. ListInit fills each
 * MyLevelItem with its stars, lock state and label, and plays each entry tween in a staggered
 * wave. The click handlers put the target scene name into StartLoading.LevelLoad and add the
 * "Loading" scene, whose StartLoading component then loads it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MyLvControl : MonoBehaviour
{
    public static MyLvControl Instance;
    public List<MyLevelItem> ListItem;
    private float TweenTime;

    private string GroupName = "Level Group";
    // Lv List
    public ScrollRect _bar;
    public Text QuickText;

    // Use this for initialization
    void Awake()
    {
        Instance = this;
    }

    void Start()
    {
        
        // A name such as "Level 07" splits on the space into "Level" and "07", giving 7.
        int QuickID = GetLastString(MadLevelManager.MadLevel.FindLastUnlockedLevelName(GroupName));
        Debug.Log(QuickID);
        QuickText.text = QuickID.ToString();
        
        // Level 25 gives 25 / 125 = 0.2 for the ScrollRect's vertical position, where 0 is the
        // bottom.
        float ScrollMove = QuickID / 125f;
        _bar.verticalNormalizedPosition = ScrollMove;

        ListInit();
    }

    void ListInit()
    {
        
        // Item i stands for level i + 1: its label, the name used for the lock check and the star
        // lookup (the i-th name in the group) all follow that mapping.
        for (int i = 0; i < ListItem.Count; i++)
        {
            int s = i + 1;
            ListItem[i].BtnID = i;
            ListItem[i].Star1.SetActive(CheckStar(i, 1));
            ListItem[i].Star2.SetActive(CheckStar(i, 2));
            ListItem[i].Star3.SetActive(CheckStar(i, 3));
            CheckLock(i);

            ListItem[i].LevelText.text = s.ToString();
            StartCoroutine(WaitMove(TweenTime, i));
            // Each item starts 0.1 s after the previous one: item 0 at 0 s, item 3 at 0.3 s.
            TweenTime += 0.1f;
        }
    }

    IEnumerator WaitMove(float T, int i)
    {
        yield return new WaitForSeconds(T);
        ListItem[i].TweenMove.DOPlayById("GoGo");
    }

    void CheckLock(int i)
    {
        // A locked level shows the lock, hides its number and cannot be clicked.
        if (MadLevelManager.MadLevelProfile.IsLocked(GetLvName(i)))
        {
            ListItem[i].LockObject.SetActive(true);
            ListItem[i].LevelText.gameObject.SetActive(false);
            ListItem[i].ItemBtn.interactable = false;
        }
        else
        {
            ListItem[i].LockObject.SetActive(false);
            ListItem[i].LevelText.gameObject.SetActive(true);
            ListItem[i].ItemBtn.interactable = true;
        }
    }

    public int CheckLvName(int i)
    {
        return MadLevelManager.MadLevel.GetAllLevelNames(MadLevelManager.MadLevel.Type.Level, GroupName).Length;
    }

    /// <summary>
    /// Reads the profile flag "star_1", "star_2" or "star_3" of the level at position Lv in the
    /// group; an Lv past the last level throws.
    /// </summary>
    public bool CheckStar(int Lv, int Stt)
    {
        bool HasStar = false;
        string[] allLevels = MadLevelManager.MadLevel.GetAllLevelNames(MadLevelManager.MadLevel.Type.Level, GroupName);
        string str = "star_" + Stt.ToString();
        if (MadLevelManager.MadLevelProfile.GetLevelBoolean(allLevels[Lv], str))
        {
            HasStar = true;
        }
        else
        {
            HasStar = false;
        }
        return HasStar;
    }

    public void BtnClickEvent(int ID)
    {
        Debug.Log(ID);
        if (LevelConfig.Instance)
        {
            LevelConfig.Instance.LvStyle = LevelConfig.LevelType.Campaign;
        }
        StartLoading.LevelLoad = GetLvName(ID);
        // Restores normal time scale in case the game was paused before the scene switch.
        Time.timeScale = 1;
        Application.LoadLevelAdditiveAsync("Loading");
    }

    /// <summary>
    /// Leaves LvStyle unchanged, so the loaded level uses whatever mode was last set.
    /// </summary>
    public void GearWorldClickEvent(int ID)
    {
        Debug.Log(ID);

        StartLoading.LevelLoad = GetLvName(ID);
        Time.timeScale = 1;       
        Application.LoadLevelAdditiveAsync("Loading");
    }

    public void QuickPlay()
    {
        StartLoading.LevelLoad = MadLevelManager.MadLevel.FindLastUnlockedLevelName(GroupName);
        if (LevelConfig.Instance)
        {
            LevelConfig.Instance.LvStyle = LevelConfig.LevelType.Campaign;
        }
        Time.timeScale = 1;
        Application.LoadLevelAdditiveAsync("Loading");
    }

    /// <summary>
    /// ID is 0-based and the number is padded to two digits: 0 gives "Level 01", 8 gives "Level
    /// 09", 9 gives "Level 10".
    /// </summary>
    public string GetLvName(int ID)
    {
        int num = ID + 1;
        string typestr = " ";
        if (num > 9)
        {
            typestr = "Level " + num;
        }
        else
        {
            typestr = "Level 0" + num;
        }

        return typestr;
    }

    /// <summary>
    /// Takes the token after the first space; a name without a space, or with a non-numeric token,
    /// throws.
    /// </summary>
    int GetLastString(string NameLv)
    {
        string[] whole_word = NameLv.Split(' ');

        return int.Parse(whole_word[1]);
    }
}
