/*
 * A tower's shop entry whose button forwards TowerID to ShopControl.Instance.LevelUpClick.
 */
using UnityEngine;
using UnityEngine.UI;

public class TowerShop : MonoBehaviour
{
	public int TowerID;

	public Text LvText;

	public Text PriceText1;

	public Text DamageTxt;

	public Button Btn1;

	public void CickBtn()
	{
		ShopControl.Instance.LevelUpClick(TowerID);
	}
}
