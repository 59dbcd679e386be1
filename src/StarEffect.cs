/*
 * Flies a star to a target, such as a top-bar icon, and then pulses that target. The parent moves
 * to the target's world position while this object first swings sideways toward the target, then
 * eases back to local x 0.
 */
using UnityEngine;

public class StarEffect : MonoBehaviour {
	public GameObject _target;
	public float speed;
	public float time;
	int index = 0;

	// Use this for initialization
	void Start () {
		// The callback is looked up by name on this GameObject, so renaming scaleTopbar breaks the
		// pulse.
		iTween.MoveTo (transform.parent.gameObject, iTween.Hash ("position", _target.transform.position, "islocal", false, "time", time, "easetype", iTween.EaseType.easeInQuint, "oncomplete", "scaleTopbar", "oncompletetarget", gameObject));
		Vector3 pos1 = _target.transform.position;
		if (pos1.x > transform.position.x) {
			iTween.MoveBy (gameObject, iTween.Hash ("x", 0.3f, "time", time / 4, "easetype",  iTween.EaseType.easeOutCubic));
		} else {
			iTween.MoveBy (gameObject, iTween.Hash ("x",  -0.3f, "time", time / 4, "easetype",  iTween.EaseType.easeOutCubic));
		}
		// The delay and duration add up to the total time. With time 1, the sideways swing lasts
		// 0.25s and the return lasts 0.75s, so both end as the parent arrives.
		iTween.MoveTo (gameObject, iTween.Hash ("x", 0 ,"islocal",true,"delay", time/4,  "time", time * 0.75f, "easetype", iTween.EaseType.easeInOutCubic));
	}

	void scaleTopbar()
	{
		// Grows the target to 1.5x in 0.3s, then shrinks it back to 1x after a 0.5s delay.
		iTween.ScaleTo (_target, iTween.Hash ("scale", Vector3.one * 1.5f, "time", 0.3f));
		iTween.ScaleTo (_target, iTween.Hash ("scale", Vector3.one , "time", 0.3f,"delay", 0.5f));
	}


	// Update is called once per frame
	void Update () {
		
	}
}
