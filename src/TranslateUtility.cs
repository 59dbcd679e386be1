/*
 * Localizes a UI Text from keyTranslate and restyles it on enable or when SetFont is called. With
 * enableAutoBitmapHeader set, EN gets the bitmap font chosen by fontUse at fontSizeBitmap in
 * white. Every other language gets segoeFont at fontSizeNormal with shadow, outline and a default
 * colour. Best fit is off for JA only. Shadow and Outline components are cached first so the
 * toggling helpers reuse them rather than adding new ones.
 */
using UnityEngine;
using UnityEngine.UI;
using GameSupport;

public class TranslateUtility : MonoBehaviour
{
    [SerializeField]
    bool enableAutoBitmap = false;
    [SerializeField]
    bool enableAutoBitmapHeader = false;
    [SerializeField]
    bool disableBestFit = false;

    [SerializeField]
    bool enableBitmapStyle;
    [SerializeField]
    [Header("Font size")]
    int fontSizeBitmap;
    [SerializeField]
    [Header("Font size")]
    int fontSizeBitmap2;
    [SerializeField]
    [Header("Font size")]
    int fontSizeNormal;

    [SerializeField]
    Color colorToSet;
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
        SetFont();
    }

    /// <summary>
    /// The order matters: effects are cached before OnSetTextHeader may toggle them, and language
    /// is read before it is compared. An empty keyTranslate keeps the existing text.
    /// </summary>
    public void SetFont()
    {
        CacheComponents();
        language = LocalizationText.GetLanguage();
        txtToSet = GetComponent<Text>();
        if (!keyTranslate.Equals(string.Empty))
        {
            txtToSet.text = LocalizationText.GetText(keyTranslate);
        }

        if (enableAutoBitmapHeader)
        {
            OnSetTextHeader();
        }
        if (!txtToSet.alignByGeometry)// Đặt IsAlignedByGeometry
        {
            txtToSet.alignByGeometry = true;
        }
        // Only JA turns best fit off; CN, KO and every other code keep it on.
        if (language.Equals("JA"))
        {
            txtToSet.resizeTextForBestFit = false;
        }
        else
        { txtToSet.resizeTextForBestFit = true; }

    }

    /// <summary>
    /// A missing effect stays null here, which tells OnEnableShadowOutline whether to add one.
    /// </summary>
    private void CacheComponents()
    {
        outLine = GetComponent<Outline>();
        shadow = GetComponent<Shadow>();
    }

    /// <summary>
    /// CN, KO and JA get segoeFont at fontSizeNormal, either the default colour or colorToSet, and
    /// both effects. Any other language gets white text with no effects: EN uses fontSizeBitmap2
    /// and niceFont1 for headers, while the rest use fontSizeBitmap and niceFont.
    /// </summary>
    private void OnSetText()
    {
        if (language == "CN" || language == "KO" || language == "JA")
        {
            txtToSet.font = DataManager.Instance.segoeFont;
            txtToSet.fontSize = fontSizeNormal;
            if (enableDefaultColor)
            {
                onSetDefaultColor(fontUse);
            }
            else
            {
                txtToSet.color = colorToSet;
            }
            OnEnableShadowOutline(true, true);
        }
        else
        {
            OnEnableShadowOutline(false, false);
            txtToSet.color = GameSupport.GameSupportUI.HexToColor("FFFFFF");
            // Nếu là tiếng Anh, sẽ sử dụng bitmap
            if (language != "EN")
            {
                txtToSet.fontSize = fontSizeBitmap;
                onSetFont(fontUse, false);
            }
            else
            {
                txtToSet.fontSize = fontSizeBitmap2;
                onSetFont(fontUse);
            }
        }
    }

    /// <summary>
    /// EN takes the bitmap branch; every other code, including an unknown one, takes the segoeFont
    /// branch.
    /// </summary>
    private void OnSetTextHeader()
    {
        if (language == "EN")
        {
            OnSetFontType(true);
        }
        else
        {
            OnSetFontType();
        }
    }

    /// <summary>
    /// In the bitmap branch, CONTENT, NICE and WHITE turn both effects off, and HEADER keeps only
    /// the outline. Size and colour are set after the switch, so an unlisted fontUse still gets
    /// fontSizeBitmap and white but keeps its old font.
    /// </summary>
    private void OnSetFontType(bool isBitmapfont = false)
    {
        if (isBitmapfont)
        {
            switch (fontUse)
            {
                case GameSupport.FONT_USE.CONTENT:
                    txtToSet.font = DataManager.Instance.contentFont;// nếu mà có bitmap sẽ tự động set font bitmap cho component
                    OnEnableShadowOutline(false, false);
                    break;
                case GameSupport.FONT_USE.HEADER:
                    txtToSet.font = DataManager.Instance.headerFont;
                    OnEnableShadowOutline(false, true);
                    break;
                case GameSupport.FONT_USE.NICE:
                    txtToSet.font = DataManager.Instance.niceFont1;
                    OnEnableShadowOutline(false, false);
                    break;
                case GameSupport.FONT_USE.WHITE:
                    txtToSet.font = DataManager.Instance.whiteFont;
                    OnEnableShadowOutline(false, false);
                    break;
                default:
                    break;
            }
            txtToSet.fontSize = fontSizeBitmap;
            txtToSet.color = Color.white;
        }
        else
        {
            // Effects are switched on before the colour is picked. The header colour can apply
            // here because this path runs only when enableAutoBitmapHeader is true.
            txtToSet.fontSize = fontSizeNormal;
            txtToSet.font = DataManager.Instance.segoeFont;
            OnEnableShadowOutline(true, true);
            onSetDefaultColor(fontUse);
        }
    }
    void onSetDefaultColor(GameSupport.FONT_USE fontUse)
    {
        // The colour from hex FFF800FF needs both a HEADER font use and enableAutoBitmapHeader;
        // anything else gets white.
        if (fontUse == FONT_USE.HEADER && enableAutoBitmapHeader)
        {

            txtToSet.color = GetComponent<Text>().color = GameSupportUI.HexToColor("FFF800FF");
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
    /// Needs both outLine and shadow to be non-null; colours are hex strings parsed by HexToColor.
    /// </summary>
    void OnSetStyle(Vector2 outlineDistance, Vector2 shadowDistance, string colorOutLine, string colorShadow)
    {
        outLine.effectDistance = outlineDistance;
        shadow.effectDistance = shadowDistance;
        outLine.effectColor = GameSupportUI.HexToColor(colorOutLine);
        shadow.effectColor = GameSupportUI.HexToColor(colorShadow);
    }

    /// <summary>
    /// An existing effect is switched to the requested state. A missing one is added and fetched
    /// back only when it should be on, so asking to disable a missing effect adds nothing.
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
                this.gameObject.AddComponent<UnityEngine.UI.Shadow>();
                shadow = this.gameObject.GetComponent<UnityEngine.UI.Shadow>();
                shadow.enabled = enableShadow;
            }
        }
        if (outLine != null)
        { outLine.enabled = enableOutline; }
        else
        {
            if (enableOutline)
            {
                this.gameObject.AddComponent<UnityEngine.UI.Outline>();
                outLine = this.gameObject.GetComponent<UnityEngine.UI.Outline>();
                outLine.enabled = enableOutline;
            }
        }
    }
}
