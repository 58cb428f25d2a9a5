/*
 * Passes a shop item's product ID to the store: BuyBtn finds the item by ItemShopID and purchases
 * its IapId.
 */
using System.Collections.Generic;
using UnityEngine;

public class CashShopIap : MonoBehaviour
{
	public static CashShopIap Instance;

	public List<NewShopItem> ListItem;

	private void Awake()
	{
		Instance = this;
	}

	public void BuyBtn(int ShopID)
	{
		SIS.IAPManager.PurchaseProduct(ListItem.Find(item => item.ItemShopID == ShopID).IapId);
	}
}
