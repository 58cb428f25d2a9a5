/*
 * A single level button with references to its score, stars, lock and text. Clicking it forwards
 * BtnID to MyLvControl.Instance and plays the "MyScale" tween.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class MyLevelItem : MonoBehaviour
{
	public static MyLevelItem Instance;

	public int LvScore;

	public GameObject Star1;

	public GameObject Star2;

	public GameObject Star3;

	public GameObject LockObject;

	public Text LevelText;

	public Button ItemBtn;

	public int BtnID;

	[Header("Dotween")]
	public DOTweenAnimation TweenMove;

	public DOTweenAnimation Tweenclick;

	private void Awake()
	{
		Instance = this;
	}

	public void CickBtn()
	{
		MyLvControl.Instance.BtnClickEvent(BtnID);
		Tweenclick.DOPlayById("MyScale");
	}
}
