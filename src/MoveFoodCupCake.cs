/*
 * Flies an image to a point 0.25 units left of _target in 0.5 s, then hides it and destroys it
 * half a second later; both timings ignore Time.timeScale.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
public class MoveFoodCupCake : MonoBehaviour {
	public Transform _target;
	// Use this for initialization
	void Start () {
        // Reparents the image under a new unit-scale holder at its own position before the move.
        GameObject parent = new GameObject("Parent");
        parent.transform.SetParent(transform.parent);
        parent.transform.localScale = Vector3.one;
        parent.transform.position = transform.position;
        transform.SetParent(parent.transform);
        transform.localScale = Vector3.one;
        float time = 0.5f;
		LeanTween.move(gameObject, _target.transform.position + new Vector3(-0.25f,0,0), time).setUseEstimatedTime(true).setOnComplete(()=>{
			gameObject.GetComponent<Image>().enabled = false;
				DOVirtual.DelayedCall(.5f, () =>
				{
					Destroy(gameObject);
				}, true);
		});
	}

	void onComplete(){

	}
}
