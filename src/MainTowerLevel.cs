using UnityEngine;

/// <summary>
/// A component with no behaviour; Start and Update are empty.
/// </summary>
public class MainTowerLevel : MonoBehaviour {

	// Use this for initialization
	void Start ()
    {
        
    }
	
	// Update is called once per frame
	void Update () {
		
	}
}
