using UnityEngine;
using UnityEngine.UI;

/// <summary>The upgrade screen's info popup; the product screens write the item's name into txtTitle.</summary>
public class PopupInfoUpgrade : MonoBehaviour
{
    public Text txtTitle;
}
