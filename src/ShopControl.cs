/*
 * Drives a tower-upgrade shop screen: a row of tabs (NavList) pairs index for index with content
 * panels (ContentList), and exactly one pair is selected at a time. Tower levels are kept as one
 * list of ints saved under "TowerLevel", read fresh on every fill or purchase. Prices and bonus
 * percentages come from the level through fixed per-tower formulas. LevelUpClick spends coins,
 * saves the new level and then redraws that panel through FillContent.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ShopControl : MonoBehaviour {

    /// <summary>
    /// Set in Awake so other scripts can reach the shop before Start runs.
    /// </summary>
    public static ShopControl Instance;
    public List<ShopList> NavList;
    public List<TowerShop> ContentList;
    public ScrollRect _scroll;
    public Text CoinText;
    /// <summary>
    /// Index of the selected tab; starting at 1 means the second tab is shown first.
    /// </summary>
    private int CurrentID = 1;
    /// <summary>
    /// Running total of coins spent on upgrades in this session, used only for logging.
    /// </summary>
    private int TotalNum = 0;


    private void Awake()
    {
        Instance = this;
    }
    // Use this for initialization
    void Start () {

        // Each tab and panel gets its list index as its ID, so ContentList and the saved level
        // list must be at least as long as NavList.
        for ( int i = 0; i < NavList.Count; i++)
        {
            NavList[i].IDBtn = i;
            ContentList[i].TowerID = i;
            FillContent(i);
            // The selected tab shows its hover marker and has its button disabled so it cannot be
            // clicked again; all others are reset.
            if (CurrentID == i)
            {              
                NavList[i].hoverItem.SetActive(true);
                NavList[i]._button.interactable = false;
                ContentList[i].gameObject.SetActive(true);
            }
            else
            {
                ContentList[i].gameObject.SetActive(false);
                NavList[i].hoverItem.SetActive(false);
                NavList[i]._button.interactable = true;
            }

        }

 
    }

    /// <summary>
    /// Used by NextTower and BackTower, and also sets every tab's ID.
    /// </summary>
    public void ClickNav(int ID)
    {
        CurrentID = ID;
 
        for ( int i = 0; i < NavList.Count; i++)
        {
            NavList[i].IDBtn = i; 
            if (CurrentID == i)
            {
                ContentList[i].gameObject.SetActive(true);
                NavList[i].hoverItem.SetActive(true);
                NavList[i]._button.interactable = false;
              
            }
            else
            {
                ContentList[i].gameObject.SetActive(false);
                NavList[i].hoverItem.SetActive(false);
                NavList[i]._button.interactable = true;
            }

        }
 
    }


    public void NextTower()
    {
        // Wraps from the last tab back to the first and scrolls fully left.
        if (CurrentID == NavList.Count-1)
        {
            ClickNav(0);
            _scroll.horizontalNormalizedPosition = 0f; 
        }
        else
        {
            ClickNav(CurrentID + 1);
            // CurrentID is already updated by ClickNav here; e.g. moving from 3 to 4 sets the
            // scroll to 4/7, about 0.571.
            _scroll.horizontalNormalizedPosition =  (CurrentID) / 7f;
        }

    }

    public void BackTower()
    {
        if (CurrentID == 0)
        {
            // Wraps from the first tab to index 7 and scrolls fully right.
            ClickNav(7);
            _scroll.horizontalNormalizedPosition =  1f;
        }
        else
        {
            ClickNav(CurrentID-1);
            _scroll.horizontalNormalizedPosition =  (CurrentID) / 7f;

        }

    }


    public void FillContent(int ID)
    {
        // Levels are stored zero-based and shown plus one out of 50, so stored 0 displays "1/50".
        List<int> _levelUp = ES2.LoadList<int>("TowerLevel");
        ContentList[ID].LvText.text = string.Empty+(_levelUp[ID]+1).ToString()+"/50";
        ContentList[ID].PriceText1.text = GetUpPrice(_levelUp[ID], ID).ToString();
        // A stored level of 50 or more overwrites the level and price with "MAX" and disables the
        // upgrade button.
        if (_levelUp[ID] > 49)
        {
            ContentList[ID].LvText.text = "MAX";
            ContentList[ID].PriceText1.text = "MAX";
            ContentList[ID].Btn1.interactable = false;
        }

        if (ID == 0)
        {
            ContentList[ID].DamageTxt.text = "speed up the gold machine by " + GetDamageUp(_levelUp[ID], ID)*100F+ "%";          

        }
        else if (ID == 2)
        {
            ContentList[ID].DamageTxt.text = "Increase slow Power by " + GetDamageUp(_levelUp[ID], ID) * 100F + "%";
         
        }
        else if (ID == 7)
        {
            // This tower's bonus is scaled by 1000 instead of 100, so level 0 shows 0.1 × 1000 =
            // 100%.
            ContentList[ID].DamageTxt.text = "Increase damage by\n" + GetDamageUp(_levelUp[ID], ID)*1000F + "%";          
        }
        else
        {
            // Tower IDs 1, 3, 4, 5 and 6 check limit slots 0 to 4 in that order.
            switch (ID)
            {
                case 1:
                    ContentList[ID].DamageTxt.text = "Increase damage by\n" + GetDamageUp(_levelUp[ID], ID) * 100F + "%"+ CheckTowerUp(0);

                    break;
                case 3:
                    ContentList[ID].DamageTxt.text = "Increase damage by\n" + GetDamageUp(_levelUp[ID], ID) * 100F + "%"+ CheckTowerUp(1);
                    break;
                case 4:
                    ContentList[ID].DamageTxt.text = "Increase damage by\n" + GetDamageUp(_levelUp[ID], ID) * 100F + "%"+ CheckTowerUp(2);
                    break;
                case 5:
                    ContentList[ID].DamageTxt.text = "Increase damage by\n" + GetDamageUp(_levelUp[ID], ID) * 100F + "%"+ CheckTowerUp(3);

                    break;
                case 6:
                    ContentList[ID].DamageTxt.text = "Increase damage by\n" + GetDamageUp(_levelUp[ID], ID) * 100F + "%" + CheckTowerUp(4);

                    break;
            }
        }

      


    }

    private string CheckTowerUp(int LimitID)
    {
        string translate = string.Empty;
        // Adds " +100%" only when the slot index is below the saved "KeyLimitPurchase" count.
        if (LimitID < ES2.Load<int>("KeyLimitPurchase"))
        {
            translate = " +100%";
            
        }
        return translate;
    }


    public int GetUpPrice(int Lv, int ID)
    {
        float _Math = 0;
        float _mulDifcult = 0;
        int _plusprice = 0;
        switch (ID)
        {
            case 0:
                _mulDifcult = 50f;
                _plusprice = 225;
                break;
            case 1:
                _mulDifcult = 20f;
                _plusprice = 95;
                break;
            case 2:
                _mulDifcult = 30f;
                _plusprice = 125;
                break;
            case 3:
                _mulDifcult = 35f;
                _plusprice = 140;
                break;
            case 4:
                _mulDifcult = 35f;
                _plusprice = 225;
                break;
            case 5:
                _mulDifcult = 40f;
                _plusprice = 355;
                break;
            case 6:
                _mulDifcult = 50f;
                _plusprice = 385;
                break;
            case 7:
                _mulDifcult = 40f;
                _plusprice = 425;
                break;
        }

        // Cost grows with the square of the level; e.g. tower 1 at level 2 costs 95 + 2 × (2 × 20)
        // = 175. An ID outside 0–7 gives 0.
        _Math = _plusprice + Lv * (Lv * _mulDifcult);

        return Mathf.RoundToInt(_Math);


    }

    public float GetDamageUp(int Lv, int ID)
    {

        float _Math = 0;
        if (ID == 0)
        {
             _Math = 0.01f;
        }
        else if (ID == 2)
        {
             _Math = 0.015f;
           
        }
        else
        {
             _Math = 0.1f;
        }

         // Bonus is the base rate times (level + 1); e.g. tower 0 at level 4 gives 0.01 × 5 =
         // 0.05, shown as 5%.
         return _Math + (_Math * Lv);
    }

    public void LevelUpClick(int ID)
    {

        List<int> _levelUp = ES2.LoadList<int>("TowerLevel");
      int _upNum =  GetUpPrice(_levelUp[ID], ID);

        // The price is taken from the current level before it is raised.
        if (SIS.DBManager.GetFunds("coins")>= _upNum)
        {

            SIS.DBManager.IncreaseFunds("coins", -_upNum);
            _levelUp[ID] +=1;
            // The whole list is saved back, then the panel is redrawn from the saved data.
            ES2.Save<int>(_levelUp, "TowerLevel");
            FillContent(ID);
            TotalNum = TotalNum + _upNum;
            Debug.Log(TotalNum);

         

        }
        else
        {
            SIS.ShopManager.ShowMessage("Insufficient funds!");

        }
    }






}
