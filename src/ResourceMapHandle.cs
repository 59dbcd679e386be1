using UnityEngine;

/// <summary>
/// Art shared by the map's popups (boost and gem icons of the daily goal rewards) and the map's
/// translated button labels, which OnSetButton rewrites after a language change.
/// </summary>
public class ResourceMapHandle : MonoBehaviour
{
    public static ResourceMapHandle Instance { get; private set; }

    public Sprite boostCake;
    public Sprite boostIce;
    public Sprite boostServer;
    public Sprite boostX2;
    public Sprite boostTime;
    public Sprite boostNoFire;
    public Sprite imgGem;

    /// <summary>The labels of the map buttons, each with its localization key.</summary>
    public AutoTranslate[] buttonLabels;

    void Awake()
    {
        Instance = this;
    }

    void OnDestroy()
    {
        if (Instance == this)
        {
            Instance = null;
        }
    }

    /// <summary>Rewrites the map button labels in the current language.</summary>
    public void OnSetButton()
    {
        if (buttonLabels == null)
        {
            return;
        }
        foreach (AutoTranslate label in buttonLabels)
        {
            if (label)
            {
                label.SetText();
            }
        }
    }
}
