/*
 * Fills the Text on this object with the localized string for keyTranslate each time the object is
 * enabled. Best fit is turned off for JA and CN and on for every other language.
 */
using UnityEngine;
using UnityEngine.UI;

public class AutoTranslate : MonoBehaviour {

    Text txtToSet;
    public string keyTranslate;
    // Use this for initialization
    void OnEnable()
    {
        txtToSet = transform.GetComponent<Text>();
        SetText();
    }

    /// <summary>
    /// This is public so the text can be refreshed later. It fetches the Text again if the cached
    /// one is still null.
    /// </summary>
    public void SetText()
    {
        if (txtToSet == null)
        {
            txtToSet = transform.GetComponent<Text>();
        }
        LocalizationText.GetLanguage();
        if (LocalizationText.GetLanguage() == "JA" || LocalizationText.GetLanguage() == "CN") {
            txtToSet.resizeTextForBestFit = false;
        } else {
			txtToSet.resizeTextForBestFit = true;
		}
        
        txtToSet.text = LocalizationText.GetText(keyTranslate);
        if (string.Compare(keyTranslate, "Tutorial82") == 0)
        {
            txtToSet.text += ">>>";
        }
    }
}
