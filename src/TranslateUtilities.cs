/*
 * Localizes a UI Text from keyTranslate when the object is enabled and makes it align by geometry.
 * Private helpers hold styling steps: choosing a DataManager font by the inspector FONT_USE value,
 * picking a default colour per font kind, and switching Shadow and Outline effects, adding them
 * when missing. The helpers write through txtToSet, outLine and shadow, which OnEnable fills
 * first.
 */
using UnityEngine;
using UnityEngine.UI;
using GameSupport;
public class TranslateUtilities : MonoBehaviour
{
    [SerializeField]
    bool enableAutoBitmap = false;
    bool enableAuto3Bitmap = false;
    [SerializeField]
    [Header("Font size")]
    int fontSizeBitmap;
    [SerializeField]
    [Header("Font size")]
    int fontSizeNormal;

    [SerializeField]
    Color  colorToSet; 
    [SerializeField]
    bool enableDefaultColor;
    [SerializeField]
    GameSupport.FONT_USE fontUse;
    [SerializeField]
    bool enableShadow, enableOutline;
    [SerializeField]
    Color colorOuline = GameSupportUI.HexToColor("00000080"), colorShadow = GameSupportUI.HexToColor("00000080");

    Text txtToSet;    
    public string keyTranslate;
    string language;
    Outline outLine;
    Shadow shadow;
    void OnEnable()
    {
        outLine = GetComponent<Outline>();
        shadow = GetComponent<Shadow>();
        language = LocalizationText.GetLanguage();
        txtToSet = GetComponent<Text>();
        // An empty key leaves the text that was set in the scene untouched.
        if (!keyTranslate.Equals(string.Empty))
        {
            txtToSet.text = LocalizationText.GetText(keyTranslate);
        }

        if (enableAutoBitmap)
        {
            OnSetText();
        }

        // Geometry alignment positions text by its visible glyph extents rather than by the font's
        // ascent and descent.
        if (!txtToSet.alignByGeometry)// Đặt IsAlignedByGeometry
        {
            txtToSet.alignByGeometry = true;
        }
    }

    /// <summary>
    /// Maps fontUse to the matching DataManager font. Any other enum value keeps the current font,
    /// but the size still becomes fontSizeNormal.
    /// </summary>
    private void onSetText()
    {
        switch (fontUse)
        {
            case GameSupport.FONT_USE.CONTENT:
                txtToSet.font = DataManager.Instance.contentFont;// nếu mà có bitmap sẽ tự động set font bitmap cho component
                break;
            case GameSupport.FONT_USE.HEADER:
                txtToSet.font = DataManager.Instance.headerFont;
                break;
            case GameSupport.FONT_USE.NICE:
                txtToSet.font = DataManager.Instance.niceFont1;
                break;
            case GameSupport.FONT_USE.WHITE:
                txtToSet.font = DataManager.Instance.whiteFont;
                break;
            default:
                break;
        }
        txtToSet.fontSize = fontSizeNormal;
    }
    private void OnSetText()
    {
    }
    private void OnSetFont(FONT_USE fontUse)
    {
    }

    /// <summary>
    /// Header text gets the fixed colour from hex FFC300FF; every other kind gets white.
    /// </summary>
    void onSetDefaultColor(GameSupport.FONT_USE fontUse)
    {
        if (fontUse == FONT_USE.HEADER)
        {
            txtToSet.color = GameSupportUI.HexToColor("FFC300FF");
        }
        else
        {
            txtToSet.color = Color.white;
        }
    }

    /// <summary>
    /// Only HEADER has a choice: niceFont1 when isBitmapEN is true (the default), niceFont
    /// otherwise. Every other kind uses whiteFont.
    /// </summary>
    void onSetFont(FONT_USE fontUse, bool isBitmapEN = true)
    {
        switch (fontUse)
        {
            case FONT_USE.HEADER:
                if (isBitmapEN)
                {
                    txtToSet.font = DataManager.Instance.niceFont1;
                    break;
                }
                else
                {
                    txtToSet.font = DataManager.Instance.niceFont;
                    break;
                }
            default:
                txtToSet.font = DataManager.Instance.whiteFont;
                break;
        }
    }

    /// <summary>
    /// Needs both outLine and shadow to be non-null. Colours arrive as hex strings parsed by
    /// HexToColor.
    /// </summary>
    void OnSetStyle(Vector2 outlineDistance, Vector2 shadowDistance, string colorOutLine, string colorShadow)
    {
        outLine.effectDistance = outlineDistance;
        shadow.effectDistance = shadowDistance;
        outLine.effectColor = GameSupportUI.HexToColor(colorOutLine);
        shadow.effectColor = GameSupportUI.HexToColor(colorShadow);
    }

    /// <summary>
    /// An existing effect is switched to the requested state. A missing one is added only when it
    /// should be on, so disabling a missing effect adds nothing.
    /// </summary>
    void OnEnableShadowOutline(bool enableShadow, bool enableOutline)
    {
        if (shadow != null)
        {
            shadow.enabled = enableShadow;
        }
        else
        {
            if (enableShadow)
            {
                shadow = this.gameObject.AddComponent(typeof(UnityEngine.UI.Shadow)) as Shadow;
                shadow.enabled = enableShadow;
            }
        }
        if (outLine != null)
        { outLine.enabled = enableOutline; }
        else
        {
            if (enableOutline)
            {
                outLine = this.gameObject.AddComponent(typeof(UnityEngine.UI.Outline)) as Outline;
                outLine.enabled = enableOutline;
            }
        }
    }
}
