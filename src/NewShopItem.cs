/*
 * Data for one cash-shop entry plus its text fields; the buy button passes ItemShopID to
 * CashShopIap.Instance.BuyBtn.
 */
using UnityEngine;
using UnityEngine.UI;

public class NewShopItem : MonoBehaviour {
    public string IapId;
    public int ItemShopID;
    public int GearNum;
    public string Title;
    public string ItemPrice;

    public Text TextTitle;
    public Text TextItem;
    public Text TextPrice;

    public DG.Tweening.DOTweenAnimation TweenerID;
   
   public void BuyBtnClick()
   {
       CashShopIap.Instance.BuyBtn(ItemShopID);
   }
}
