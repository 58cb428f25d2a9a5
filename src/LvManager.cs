using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class LvManager : MonoBehaviour {
    public static LvManager _instance;
    public int CurrentLv;
    public List<LevelItem> Level1;
    public List<Scene> lvScreen;


    /// <summary>
    /// Only the first instance survives scene loads; later copies destroy themselves so _instance
    /// keeps pointing at the original.
    /// </summary>
    void Awake()
    {
        if (_instance == null)
        {
            DontDestroyOnLoad(this.gameObject);
            _instance = this;
        }
        else if (_instance != this)
        {
            Destroy(this.gameObject);
        }
    }

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void GotoLv()
    {


    }

    // star = 1,2,3 tuong ung voi so sao

    public void SetComplete(int StarNum)
    {

    }

    public void LockLevel()
    {
        
    }

    public void UnlockLevel()
    {

    }
}
