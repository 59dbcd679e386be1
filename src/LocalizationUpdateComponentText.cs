/*
 * Keeps a copy of the current language code, refreshed every frame. It also offers a static helper
 * that writes a localized string into a Text.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Tiến hành cập nhật ngôn ngữ mỗi khi đổi ngôn ngữ
/// </summary>
public class LocalizationUpdateComponentText : MonoBehaviour
{

    string _language = LocalizationText.GetLanguage();

    void Start()
    {
        SetAllObjects();
        SetAllText();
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
    /// <summary>
    /// A null Text skips the lookup, but the call is still logged, with null in place of the name.
    /// </summary>
    public static void SetTextItem(Text txt, string key)
    {
        if (txt != null)
        {
            txt.text = LocalizationText.GetText(key);
        }
        Debug.LogError("name = " + (txt != null ? txt.name : "null"));
    }
}
