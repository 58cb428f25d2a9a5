/*
 * Lives in the "Loading" scene: 0.2 s after Start it asynchronously loads the scene whose name
 * callers stored in the static LevelLoad.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public class StartLoading : MonoBehaviour {

    public static string LevelLoad;
    // Use this for initialization
    void Start () {
        StartCoroutine(load(LevelLoad));
    }


    IEnumerator load(string LVname )
    {
        yield return new WaitForSeconds(0.2f);   
        MadLevelManager.MadLevel.LoadLevelByNameAsync(LVname);
        
    }

}
