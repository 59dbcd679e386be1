/*
 * Flies the parent of a coin effect in a straight line to the target over time seconds. During the
 * first quarter this child swings 0.3 units toward the target's side, then it eases back to local
 * x 0.
 */
using UnityEngine;

public class UIEffectCoin : MonoBehaviour
{
    public GameObject _target;

    public float time = 2f;

    private void Start()
    {
        // On arrival iTween sends the message scaleTopbar to this object by name.
        iTween.MoveTo(base.transform.parent.gameObject, iTween.Hash("position", _target.transform.position, "islocal", false, "time", time, "easetype", iTween.EaseType.linear, "oncomplete", "scaleTopbar", "oncompletetarget", base.gameObject));
        Vector3 position = _target.transform.position;
        if (position.x > base.transform.position.x)
        {
            iTween.MoveBy(base.gameObject, iTween.Hash("x", 0.3f, "time", time / 4f, "easetype", iTween.EaseType.easeOutQuart));
        }
        else
        {
            iTween.MoveBy(base.gameObject, iTween.Hash("x", -0.3f, "time", time / 4f, "easetype", iTween.EaseType.easeOutQuart));
        }
        iTween.MoveTo(base.gameObject, iTween.Hash("x", 0, "islocal", true, "delay", time / 4f, "time", time * 0.75f, "easetype", iTween.EaseType.easeInCubic));
    }
}
