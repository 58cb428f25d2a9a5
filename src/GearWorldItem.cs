/*
 * A single gear level button. It holds the level's gear, HP and shield values, and on click it
 * passes its BtnID to GearWorldControl and plays its "Scale1" tween.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class GearWorldItem : MonoBehaviour
{
	public static GearWorldItem Instance;

	public int LvGear;

	public int LvHp;

	public int LvShield;

	public GameObject Flag;

	public GameObject MainObject;

	public DOTweenAnimation Tweener1;

	public DOTweenAnimation TweenerScale;

	public Text LevelText;

	public Button ItemBtn;

	public int BtnID;

	private void Awake()
	{
		Instance = this;
	}

	public void CickBtn()
	{
		GearWorldControl.Instance.GearWorldClickEvent(BtnID);
		TweenerScale.DOPlayById("Scale1");
	}
}
