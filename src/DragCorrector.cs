using UnityEngine;
using UnityEngine.EventSystems;

public class DragCorrector : MonoBehaviour {
    public int dragTH;
    public int baseTH = 6;
    public int basePPI = 210;
    /// <summary>
    /// Scales the drag threshold with screen density: 6 px at 210 dpi, so 420 dpi gives 12; where
    /// Screen.dpi reports 0, the base threshold is used.
    /// </summary>
    void Start () {
        int dpi = (int)Screen.dpi;
        dragTH = dpi > 0 ? (baseTH * dpi) / basePPI : baseTH;
        EventSystem esys = GetComponent<EventSystem>();
        if (esys)
        {
            esys.pixelDragThreshold = dragTH;
        }
    }
}
