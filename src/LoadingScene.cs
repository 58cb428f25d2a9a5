/*
 * Persistent singleton that loads a scene by name through MadLevel asynchronously. While that
 * operation exists, it shows warpLoading with a rounded percentage. Only the first instance is
 * kept.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class LoadingScene : MonoBehaviour {
	public static LoadingScene Instance;
	public GameObject warpLoading;
	public Text LoadingText;
	private AsyncOperation async;
	private float process;
	private int percent;

	void Awake(){
		if(Instance)
		{
			Destroy(gameObject);
			return;
		}
		DontDestroyOnLoad(this);
		Instance = this;
	}

	void Start () {
	}

	void Update () {
		if (async != null) 
		{
			if (!warpLoading.activeInHierarchy) 
			{
				warpLoading.SetActive (true);
			}
			// Progress 0.456 gives 45.6, rounded to 46 and shown as "Loading 46%"; the panel hides
			// once the rounded value reaches 100.
			process = async.progress * 100;
			percent = Mathf.RoundToInt(process);
			LoadingText.text = "Loading "+percent+"%";
			if(percent == 100)
			{
				warpLoading.SetActive (false);
			}
		}
		else 
		{
			warpLoading.SetActive (false);
		}
	}

	public void LoadSceneByName(string NameLv)
	{
		// Each call replaces async, so Update follows the most recent load.
		StartCoroutine (LoadALevel (NameLv));
	}

	IEnumerator LoadALevel(string NameLv)
	{
		 async = MadLevelManager.MadLevel.LoadLevelByNameAsync(NameLv);
		yield return async;
	}
}
