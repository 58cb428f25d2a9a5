/*
 * Shows at most one limited pack from ListPack, the one whose index matches the saved
 * "KeyLimitPurchase" value, and passes purchase requests by product ID to SIS.IAPManager.
 */
using System.Collections.Generic;
using UnityEngine;

public class LimitPackShop : MonoBehaviour {
    public List<GameObject> ListPack;
    
    public static LimitPackShop Instance;

    // Use this for initialization
    void Start () {
        StartList();
    }

    public void StartList()
    {
        for (int i = 0; i < ListPack.Count; i++)
        {
            // If the saved index is outside the list, every pack stays hidden.
            if(i == ES2.Load<int>("KeyLimitPurchase"))
            {
                ListPack[i].SetActive(true);
            }
            else
            {
                ListPack[i].SetActive(false);
            }
        }
    }

    public void PurchaseItem(string ID)
    {
        SIS.IAPManager.PurchaseProduct(ID);
    }
}
