/*
 * Persistent singleton that carries level settings across scene loads. It holds per-level (x = HP,
 * y = shield) tables for campaign and endless play, and quest values that quest screens write
 * before loading a map. It also holds LvStyle, which menus set so the loaded level knows which
 * mode it runs in. The getters only index the lists, so an ID outside a list throws.
 */
using System.Collections.Generic;
using UnityEngine;

public class LevelConfig : MonoBehaviour {
    public static LevelConfig Instance;
    public List<Vector2> ListConfig;
    public List<Vector2> EndlessConfig;
    public float GearHp;
    public float GearShield;
    public int GearNum;
    public int QuestType;

    public enum LevelType
    {
        Campaign,
        GearWorld,
        Endless,
        Quest
    }
    public LevelType LvStyle;

    void Awake()
    {
        // The first instance survives scene changes; any later copy destroys its own GameObject,
        // so the survivor keeps its current LvStyle.
        if (Instance == null)
        {
            Instance = this;
            DontDestroyOnLoad(this.gameObject);
        }
        else if (Instance != this)
        {
            Destroy(this.gameObject);
        }

        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        // This also runs on a duplicate, but then it only touches the copy being destroyed.
        LvStyle = LevelConfig.LevelType.Campaign;
    }

    /// <summary>
    /// LevelID is 1-based here: level 1 reads ListConfig[0], and the shield getter below does the
    /// same.
    /// </summary>
    public float GetHpConfig(int LevelID)
    {
        return ListConfig[LevelID - 1].x;
    }

    public float GetShieldConfig(int LevelID)
    {
        return ListConfig[LevelID-1].y;
    }


    /// <summary>
    /// Unlike the campaign getters, the endless index is 0-based: LevelID 0 reads EndlessConfig[0].
    /// </summary>
    public float GetHpEndLess(int LevelID)
    {
        return EndlessConfig[LevelID].x;
    }

    public float GetShieldEndless(int LevelID)
    {
        return EndlessConfig[LevelID].y;
    }
}
