/*
 * Menu navigation. GotoScreen records the target name in StartLoading.LevelLoad, resets time scale
 * and plays the click sound. It then loads through the persistent LoadingScene when one exists,
 * and otherwise directly through MadLevel. GotoEndless and Play first set LevelConfig's mode when
 * that singleton is present.
 */
using UnityEngine;
using TDTK;

public class NavControl : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    public void GotoScreen(string NameScreen)
    {
        StartLoading.LevelLoad = NameScreen;
        Time.timeScale = 1;
        AudioController.PlayMusic("BtnClick", 1, 0, 0);
        if (LoadingScene.Instance) 
		{
			LoadingScene.Instance.LoadSceneByName (NameScreen);
		} 
		else 
		{
			MadLevelManager.MadLevel.LoadLevelByName (NameScreen);
		}
    }

    public void GotoEndless(string NameScreen)
    {
        if (LevelConfig.Instance)
        {
            LevelConfig.Instance.LvStyle = LevelConfig.LevelType.Endless;
        }
        GotoScreen(NameScreen);
    }

    public void Play()
    {
        string NameLv = string.Empty;
        StartLoading.LevelLoad = NameLv;
        Time.timeScale = 1;
        AudioController.PlayMusic("BtnClick", 1, 0, 0);

        // A saved "KeyFirstPlay" of 0 sends the player straight to the first level; any other
        // value opens level select.
        if (ES2.Load<int>("KeyFirstPlay") == 0)
        {
            NameLv = "Level 01";
        }
        else
        {
            NameLv = "LevelSelect";
        }

        if (LevelConfig.Instance)
        {
            LevelConfig.Instance.LvStyle = LevelConfig.LevelType.Campaign;
        }        

        if (LoadingScene.Instance)
        {
            LoadingScene.Instance.LoadSceneByName(NameLv);
        }
        else
        {
            MadLevelManager.MadLevel.LoadLevelByName(NameLv);
        }        
    }
}
