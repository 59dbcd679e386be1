/*
 * At start, picks the development key when the ads controller reports debug info, and the live key
 * otherwise.
 */
using UnityEngine;
using UnityEngine.UI;

public class Initialise : MonoBehaviour {
    public string ddnaDevKey = string.Empty;
    public string ddnaLiveKey = string.Empty;
   
    // Use this for initialization
    void Start () {
        var ddnaKey = string.Empty;
        if (AdsController.instance.GetDebugInfo)
        {
            ddnaKey = ddnaDevKey;
        }
        else
        {
            ddnaKey = ddnaLiveKey;
        }
    }
}
