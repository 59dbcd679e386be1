/*
 * Plays a delayed pulse on this object: after 5.5 seconds it scales up to 1.2 and back, then
 * spawns a star prefab as a centered child.
 */
using System.Collections;
using UnityEngine;

public class AnimationNewMaterial : MonoBehaviour
{
	private void Start()
	{
		DragButton component = base.gameObject.GetComponent<DragButton>();
	}

	private IEnumerator AnimationStart()
	{
		yield return new WaitForSeconds(5.5f);
		// setUseEstimatedTime makes the grow tween run on real time, so it plays even when
		// Time.timeScale is zero; the shrink tween does not set this.
		LeanTween.scale(base.gameObject, new Vector3(1.2f, 1.2f, 1f), 0.3f).setUseEstimatedTime(true).setEase(LeanTweenType.easeInBack).setOnComplete(delegate
		{
			LeanTween.scale(base.gameObject, Vector3.one, 0.3f).setOnComplete(delegate
			{
				GameObject gameObject = UnityEngine.Object.Instantiate(Resources.Load("Prefab/starUpgrade"), Vector3.one, Quaternion.identity) as GameObject;
				// The prefab is created at Vector3.one, so it is reparented and then reset to the
				// local origin and unit scale.
				gameObject.transform.parent = this.transform;
				gameObject.transform.localScale = Vector3.one;
				gameObject.transform.localPosition = Vector3.zero;
				gameObject.SetActive(true);
			});
		});
	}


}
