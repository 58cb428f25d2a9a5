/*
 * Builds the GearWorld level-select list. On start it scrolls to the last completed level, numbers
 * each item, marks completed levels and plays each item's entry tween after a staggered delay. A
 * click on an item copies that item's HP, shield and gear values into LevelConfig, sets the level
 * to load and opens the Loading scene additively.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using MadLevelManager;
using UnityEngine;
using UnityEngine.UI;

public class GearWorldControl : MonoBehaviour
{
	public static GearWorldControl Instance;

	public List<GearWorldItem> ListItem;

	public ScrollRect _bar;

	private int ScoreDemo;

	private float TweenTime;

	private string GroupName = "GearWorld";

	private void Awake()
	{
		Instance = this;
	}

	private void Start()
	{
		if (MadLevel.FindLastCompletedLevelName(GroupName) != null)
		{
			int lastLevel = GetLastString(MadLevel.FindLastCompletedLevelName(GroupName));
			// The level number is the second space-separated part of the name, so "GearMap 12"
			// scrolls to 12/165.
			_bar.verticalNormalizedPosition = lastLevel / 165f;
		}
		ListInit();
	}

	private void ListInit()
	{
		for (int i = 0; i < ListItem.Count; i++)
		{
			// BtnID is the list index, which GetLvName later turns into the level name.
			ListItem[i].BtnID = i;
			if (i < 149)
			{
				ScoreDemo += ListItem[i].LvGear;
			}
			CheckComplete(i);
			StartCoroutine(DelayAnim(TweenTime, i));
			// Each item starts 0.1 s after the one before it, so item 3 plays at 0.3 s.
			TweenTime += 0.1f;
		}
		Debug.Log("Demo Score" + ScoreDemo);
	}

	private IEnumerator DelayAnim(float T, int i)
	{
		yield return new WaitForSeconds(T);
		ListItem[i].Tweener1.DOPlayById("Gogo");
	}

	private void CheckComplete(int i)
	{
		if (MadLevelProfile.IsCompleted(GetLvName(i)))
		{
			ListItem[i].LevelText.text = "Clear";
			ListItem[i].Flag.gameObject.SetActive(true);
			ListItem[i].MainObject.gameObject.SetActive(false);
			ListItem[i].ItemBtn.interactable = false;
		}
		else
		{
			ListItem[i].LevelText.text = ListItem[i].LvGear.ToString();
			ListItem[i].Flag.gameObject.SetActive(false);
			ListItem[i].MainObject.gameObject.SetActive(true);
			ListItem[i].ItemBtn.interactable = true;
		}
	}

	public int CheckLvName(int i)
	{
		// Ignores i and returns how many levels the group has.
		return MadLevel.GetAllLevelNames(MadLevel.Type.Level, GroupName).Length;
	}

	public bool CheckStar(int Lv, int Stt)
	{
		string[] allLevelNames = MadLevel.GetAllLevelNames(MadLevel.Type.Level, GroupName);
		string key = "star_" + Stt;
		// Stt picks the flag: Stt 2 reads "star_2" of the Lv-th level in the group.
		if (MadLevelProfile.GetLevelBoolean(allLevelNames[Lv], key))
		{
			return true;
		}
		return false;
	}

	public void GearWorldClickEvent(int ID)
	{
		Debug.Log(ID);
		if (LevelConfig.Instance)
		{
			LevelConfig.Instance.LvStyle = LevelConfig.LevelType.GearWorld;
			LevelConfig.Instance.GearHp = ListItem[ID].LvHp;
			LevelConfig.Instance.GearShield = ListItem[ID].LvShield;
			LevelConfig.Instance.GearNum = ListItem[ID].LvGear;
		}
		StartLoading.LevelLoad = GetLvName(ID);
		// Restores normal game speed before the level loads.
		Time.timeScale = 1f;
		Application.LoadLevelAdditiveAsync("Loading");
	}

	public string GetLvName(int ID)
	{
		int num = ID + 1;
		// IDs are zero-based: ID 0 gives "GearMap 01" and ID 9 gives "GearMap 10".
		if (num > 9)
		{
			return "GearMap " + num;
		}
		return "GearMap 0" + num;
	}

	private int GetLastString(string NameLv)
	{
		string[] parts = NameLv.Split(' ');
		return int.Parse(parts[1]);
	}
}
