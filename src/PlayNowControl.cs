/*
 * Shows the last unlocked level as "Map NN" and offers a quick-play button that loads that level
 * in campaign mode through the "Loading" scene.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayNowControl : MonoBehaviour {

    public Text MapTxt;
	// Use this for initialization
	void Start () {
        int LqID = GetLastString(MadLevelManager.MadLevel.FindLastUnlockedLevelName());
        if(LqID > 9)
        {
            MapTxt.text = "Map " + LqID;
        }
        else
        {
            MapTxt.text = "Map 0" + LqID;
        }
    }

    int GetLastString(string NameLv)
    {
        // The last three characters, e.g. " 07" from "Level 07", parse to 7 because int.Parse
        // accepts leading white space.
        return int.Parse(NameLv.Substring(NameLv.Length -3));
    }

    public void QuickPlay()
    {
        StartLoading.LevelLoad = MadLevelManager.MadLevel.FindLastUnlockedLevelName();
        if (LevelConfig.Instance)
        {
            LevelConfig.Instance.LvStyle = LevelConfig.LevelType.Campaign;
        }
        Time.timeScale = 1;
        Application.LoadLevelAdditiveAsync("Loading");
    }
}
