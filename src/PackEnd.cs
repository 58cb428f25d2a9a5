/*
 * Shows a pack's gear amount on Start. The amount grows with the total stars earned across "Level
 * Group", counting up to three per level.
 */
using UnityEngine;
using UnityEngine.UI;

public class PackEnd : MonoBehaviour {
    public Text PriceText;
    // Use this for initialization
    void Start () {
        PriceText.text = "+" + GetGearIap(200000);
    }
	
	// Update is called once per frame
	void Update () {
		
	}

    private int GetGearIap(int GearNum)
    {
        string groupName = "Level Group";
        string[] allLevels = MadLevelManager.MadLevel.GetAllLevelNames(MadLevelManager.MadLevel.Type.Level, groupName);
        int StarNum = 0;
        for (int i = 0; i < allLevels.Length; i++)
        {
            if (MadLevelManager.MadLevelProfile.GetLevelBoolean(allLevels[i], "star_1"))
            {
                StarNum++;
            }
            if (MadLevelManager.MadLevelProfile.GetLevelBoolean(allLevels[i], "star_2"))
            {
                StarNum++;
            }
            if (MadLevelManager.MadLevelProfile.GetLevelBoolean(allLevels[i], "star_3"))
            {
                StarNum++;
            }
        }
        // StarNum / 300 is integer division: with 299 stars 200000 stays 200000, while with 300
        // stars it becomes 200000 + 2 × 200000 = 600000.
        return GearNum + 2 * (GearNum * (StarNum / 300));
    }
}
