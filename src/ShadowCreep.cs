using UnityEngine;

public class ShadowCreep : MonoBehaviour {
    public GameObject FatherShadow;
    public float FlyHight = 1;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
        // Copies FatherShadow's position every frame, offset by FlyHight on z.
        gameObject.transform.position = new Vector3(FatherShadow.transform.position.x, FatherShadow.transform.position.y, FatherShadow.transform.position.z - FlyHight);
    }
}
