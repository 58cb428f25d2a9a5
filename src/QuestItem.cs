using UnityEngine;
using UnityEngine.UI;

public class QuestItem : MonoBehaviour {
	public GameObject DoneStatus;
	public Text GearReward;
	public Button QuestBtn;
	public GameObject GoImage;
	public int QuestID;
	public int GearNum;
	public float HpNum;
	public float ShieldNum;

	// Use this for initialization
	void Start () {

	}
	// Update is called once per frame
	void Update () {

	}

    public void ClickFc()
    {
        QuestControl.Instance.GotoLevel(QuestID);
    }
}
