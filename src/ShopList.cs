/*
 * A tab button that forwards its IDBtn to ShopControl.Instance.ClickNav.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShopList : MonoBehaviour
{
	public int IDBtn;

	public GameObject hoverItem;

	public Button _button;

	public void CickBtn()
	{
		ShopControl.Instance.ClickNav(IDBtn);
	}
}
