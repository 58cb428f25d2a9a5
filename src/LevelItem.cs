using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Holds the label, the three stars and the lock overlay of one level entry.
/// </summary>
public class LevelItem : MonoBehaviour {
    public static LevelItem _instance;
    public Text LevelName;
    public GameObject Star1, Star2, Star3;
    public GameObject LockItem;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
