/*
 * Keeps a copy of the current language code, refreshed every frame, and offers a static helper
 * that sets a Text from a localization key, skipping a null Text.
 */
using UnityEngine;
using GameSupport;
using UnityEngine.UI;

public class Translate: MonoBehaviour
{
    
    string _language = LocalizationText.GetLanguage();
    void Start()
    {
    }
    void Update()
    {
        if (LocalizationText.GetLanguage() != _language)
        {
            _language = LocalizationText.GetLanguage();
        }
    }
    void SetAllObjects()
    {
    }


    void SetAllText()
    {
    }
    public static void SetTextItem(Text txt, string key)
    {
        if (txt != null)
        {
            txt.text = LocalizationText.GetText(key);
        }
    }
}
