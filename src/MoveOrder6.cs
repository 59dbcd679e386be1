/*
 * Flies one served item to _target over 0.25 seconds and then destroys it. On enable, ids 13 and
 * 14 take the soda and chicken-order sprites cached by FoodManager6; other ids keep their own
 * sprite.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class MoveOrder6 : MonoBehaviour
{
	public Transform _target;

	public int idFood;

	private void OnEnable()
	{
		if (idFood == 13)
		{
			base.gameObject.GetComponent<Image>().sprite = FoodManager6.instance._soda;
		}
		if (idFood == 14)
		{
			base.gameObject.GetComponent<Image>().sprite = FoodManager6.instance._orderChicken;
		}
	}

	private void Start()
	{
		// Wraps the item in a new "Parent" object at the same position. During the tutorial,
		// moving that wrapper to sibling index 0 draws it before its siblings.
		GameObject gameObject = new GameObject("Parent");
		gameObject.transform.SetParent(base.transform.parent);
		gameObject.transform.position = base.transform.position;
		base.transform.SetParent(gameObject.transform);
		base.gameObject.GetComponent<Canvas>().overrideSorting = true;
		base.gameObject.GetComponent<Canvas>().sortingOrder = 4;
		if (TutorialController.isTutorial)
		{
			gameObject.transform.SetSiblingIndex(0);
		}
		float time = 0.25f;
		// Estimated time keeps the move running at a changed time scale. The target is offset 0.15
		// units to the left.
		LeanTween.move(base.gameObject, _target.transform.position + new Vector3(-0.15f, 0f, 0f), time).setUseEstimatedTime(useEstimatedTime: true).setOnComplete((Action)delegate
		{
			UnityEngine.Object.Destroy(base.gameObject);
		});
	}

	private void onComplete()
	{
		UnityEngine.Object.Destroy(base.gameObject);
	}
}
