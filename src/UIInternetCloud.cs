/*
 * Shows a fixed message that cloud sync needs internet. Closing destroys the popup, then lets
 * LoadData continue with its tutorial check.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIInternetCloud : MonoBehaviour {
    public Text txt;

    private void Start() {
        txt.text = "No internet connection available.\nPlease make sure your device is connected to the internet to <color=\"#00A7C9FF\">Sync Data</color> on cloud.";
    }

    void Update() {

    }

    public void Closed() {
        Destroy(gameObject);
        LoadData.instance.CheckTutorial();
    }
}
