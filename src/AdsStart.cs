/*
 * Grants ad consent, then initializes the advertisement service on Awake.
 */
using UnityEngine;

public class AdsStart : MonoBehaviour
{
    void Awake()
    {
        Advertisements.Instance.SetUserConsent(true);
        Advertisements.Instance.Initialize();
        Debug.Log("Start Ads");
    }
}
