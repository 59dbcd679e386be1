/*
 * At Start, when GameSetting.ScreenIpad() is true, shrinks this UI to 0.8 scale and moves the
 * boost item, pause button and top bar to fixed layout values; otherwise it resets the scale to 1.
 */
using UnityEngine;

public class ScaleController : MonoBehaviour {
    public Transform boostItem;
    public Transform topbar;
    public Transform btnPause;
	// Use this for initialization
	void Start () {
        if (GameSetting.ScreenIpad())
        {
            transform.localScale = Vector3.one * 0.8f;
            
            boostItem.GetComponent<RectTransform>().offsetMin = new Vector2(126, 105);
            boostItem.GetComponent<RectTransform>().offsetMax = new Vector2(126, 105);
            btnPause.localScale = new Vector3(0.8f, 0.8f, 1);
            topbar.localPosition = new Vector3(-46, 100, 0);
        }
        else
        {
            transform.localScale = Vector3.one;
        }
	}
}
