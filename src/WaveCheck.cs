/*
 * Adjusts the current scene's enemy waves once at start. It reads SpawnManager's wave list and
 * procedural unit settings, picks HP and shield multipliers from LevelConfig by level style, and
 * rewrites each sub-wave's HP, shield and move speed along with each wave's first resource gain.
 * HP and shield grow by a band factor that rises with wave number, so later waves get
 * proportionally stronger. It also snapshots the unit settings' base values, which EndLessDamage
 * later uses to raise procedural unit HP by the current wave.
 */
using System.Collections.Generic;
using MadLevelManager;
using UnityEngine;
using TDTK;

public class WaveCheck : MonoBehaviour
{
    private List<Wave> ListWave;
    private List<SubWave> ListSubWave;
    private WaveGenerator waveGenerator;
    private List<ProceduralUnitSetting> _UnitSetting;
    public static WaveCheck Instance;

    /// <summary>
    /// Base values copied from _UnitSetting by EndlessCheckStart, index-aligned with that list.
    /// </summary>
    List<float> MainHpUp;
    List<float> MainHpMin;
    List<float> MainShieldUp;
    List<float> MainShieldMin;
    List<float> MainSpeed;

    /// <summary>
    /// HesoDamage and HesoGiap scale HP and shield growth per wave band; HesoSpeed multiplies move
    /// speed directly.
    /// </summary>
    public float HesoDamage = 1;
    public float HesoGiap = 1;
    public float HesoSpeed = 1;
    public float heSoRsc = 1;
    public int currentLevel = 5;

    private int Totalwave = 50;

    void Awake()
    {
        Instance = this;
    }




    // Start is called before the first frame update
    void Start()
    {
        Debug.Log(MadLevel.currentLevelName);
        if (BgMusic.instance)
        {
            BgMusic.instance.DestroyBgMusic();
        }

        Instance = this;

        ListWave = SpawnManager.instance.waveList;
        waveGenerator = SpawnManager.instance.waveGenerator;
        _UnitSetting = waveGenerator.unitSettingList;
        // Must run before EndLessDamage, which reads the lists this fills.
        EndlessCheckStart();


        if (LevelConfig.Instance)
        {
            // Gear-world and quest levels use fixed multipliers, and campaign levels look them up
            // by level number; other styles, or no LevelConfig, keep the inspector values.
            if (LevelConfig.Instance.LvStyle == LevelConfig.LevelType.GearWorld)
            {
                HesoDamage = LevelConfig.Instance.GearHp;
                HesoGiap = LevelConfig.Instance.GearShield;

            } else if (LevelConfig.Instance.LvStyle == LevelConfig.LevelType.Quest)
            {
                HesoDamage = LevelConfig.Instance.GearHp;
                HesoGiap = LevelConfig.Instance.GearShield;

            }
            else if (LevelConfig.Instance.LvStyle == LevelConfig.LevelType.Campaign)
            {
                HesoDamage = LevelConfig.Instance.GetHpConfig(GetLastString(MadLevel.currentLevelName));
                HesoGiap = LevelConfig.Instance.GetShieldConfig(GetLastString(MadLevel.currentLevelName));

            }
             
        }

        UpdateDamage();
        if (LevelConfig.Instance)
        {
            Debug.Log("Level Type ---> " + LevelConfig.Instance.LvStyle);
        }



    }


    /// <summary>
    /// Parses the last three characters, so a name ending in "012" gives 12; names shorter than
    /// three characters or not ending in digits throw.
    /// </summary>
    int GetLastString(string NameLv)
    {
        return int.Parse(NameLv.Substring(NameLv.Length - 3));
    }

    /// <summary>
    /// Sets each procedural unit's HP devMultiplier to its stored base incMultiplier plus the
    /// current wave ID, e.g. base 0.2 at wave ID 3 gives 3.2. It always starts from the snapshot,
    /// so repeated calls do not stack. The loop over the first wave's sub-waves only logs.
    /// </summary>
    public void EndLessDamage()
    {
        int CurrentWave = SpawnManager.GetCurrentWaveID();
        //unit damge setup
        for (int i = 0; i < _UnitSetting.Count; i++)
        {
            _UnitSetting[i].HP.devMultiplier = MainHpUp[i] + CurrentWave;
        }

        if (ListWave.Count > 0)
        {
            ListSubWave = ListWave[0].subWaveList;
            for (int j = 0; j < ListSubWave.Count; j++)
            {
                Debug.Log(ListSubWave[j].unit.name + " - " + ListSubWave[j].overrideHP + "Path" + ListSubWave[j].path.name);
            }
        }


    }

    private void EndlessCheckStart()
    {
        MainHpUp = new List<float>();
        MainHpMin = new List<float>();
        MainShieldUp = new List<float>();
        MainShieldMin = new List<float>();
        MainSpeed = new List<float>();
        for (int si = 0; si < _UnitSetting.Count; si++)
        {
            MainHpUp.Add(_UnitSetting[si].HP.incMultiplier);
            MainHpMin.Add(_UnitSetting[si].HP.minValue);
            MainShieldUp.Add(_UnitSetting[si].shield.incMultiplier);
            MainShieldMin.Add(_UnitSetting[si].shield.minValue);
            MainSpeed.Add(_UnitSetting[si].speed.minValue);
        }

        for (int cou = 0; cou < MainHpUp.Count; cou++)
        {
            Debug.Log(MainHpUp[cou]);
        }

    }

    /// <summary>
    /// Edits wave data in place, so each call compounds on the last; Start calls it once.
    /// </summary>
    private void UpdateDamage()
    {
        for (int i = 0; i < ListWave.Count; ++i)
        {
            ListSubWave = ListWave[i].subWaveList;
            // heSoRsc is forced to 2, so each wave's first resource gain is doubled and rounded,
            // e.g. 15 becomes 30; rscGainList must hold at least one entry.
            heSoRsc = 2;

            float f = ListWave[i].rscGainList[0] * heSoRsc;
            ListWave[i].rscGainList[0] = Mathf.RoundToInt(f);


            for (int j = 0; j < ListSubWave.Count; ++j)
            {
                ListSubWave[j].overrideMoveSpd = ListSubWave[j].overrideMoveSpd * HesoSpeed;
                float oldHp = ListSubWave[j].overrideHP;
                // Passes wave index i; GetNewHp shifts it to a 1-based wave number.
                ListSubWave[j].overrideHP = Mathf.Round(GetNewHp(oldHp, i));

                // Sub-waves with no shield override keep 0 rather than being scaled.
                if (ListSubWave[j].overrideShield > 0)
                {
                    float OldShield = ListSubWave[j].overrideShield;
                    ListSubWave[j].overrideShield = Mathf.Round(GetNewShield(OldShield, i));
                }

            }
        }
    }
    /// <summary>
    /// New HP is old HP × (1 + HesoDamage × band factor); with HesoDamage 1 and 200 HP at index 14
    /// (wave 15, factor 0.25) it becomes 250.
    /// </summary>
    private float GetNewHp(float OldHp, int WaveNum)
    {
        WaveNum++;

        return OldHp + OldHp * (HesoDamage * GetHesoWave(WaveNum));
    }
    private float GetNewShield(float OldShield, int WaveNum)
    {
        WaveNum++;
        return OldShield + OldShield * (HesoGiap * GetHesoWave(WaveNum));
    }

    /// <summary>
    /// Band factor: 0.08 for waves 0–9, 0.25 for 10–19, 0.5 for 20–29, 0.8 for 30–39 and 1 from 40
    /// on; negative numbers give 0.
    /// </summary>
    private float GetHesoWave(int WaveNum)
    {
        float f = 0;
        if (WaveNum >= 0 && WaveNum < 10)
        {
            f = 0.08f;
        }
        else if (WaveNum >= 10 && WaveNum < 20)
        {
            f = 0.25f;
        }
        else if (WaveNum >= 20 && WaveNum < 30)
        {
            f = 0.5f;
        }
        else if (WaveNum >= 30 && WaveNum < 40)
        {
            f = 0.8f;
        }
        else if (WaveNum >= 40)
        {
            f = 1f;
        }

        return f;
    }

    /// <summary>
    /// Maps endless names to 0–4, the same slots as the HighScore list in VictoryCanvas; any other
    /// name gives 0.
    /// </summary>
    private int CheckEndlessNum(string EndlessName)
    {
        int NumberName = 0;
        switch (EndlessName)
        {
            case "Endless Easy":
                NumberName = 0;
                break;
            case "Endless Nomal":
                NumberName = 1;
                break;
            case "Endless Medium":
                NumberName = 2;
                break;
            case "Endless Hard":
                NumberName = 3;
                break;
            case "Endless Hell":
                NumberName = 4;
                break;
        }
        return NumberName;
    }
}
