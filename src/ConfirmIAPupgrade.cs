/*
 * Popup that points the player to the gem shop: on start the panel pops in, ClickButton opens the
 * gem tab and destroys the popup from the shop's callback, and ButtonClosed hides the backdrop,
 * shrinks the popup and then destroys it.
 */
using DG.Tweening;
using GameSupport;
using UnityEngine;
using UnityEngine.UI;

public class ConfirmIAPupgrade : MonoBehaviour
{
	GameObject popupIAP;
	public GameObject imgBlack;
	public GameObject panelObject;

	private void Start()
	{
		transform.localScale = Vector3.one;
		panelObject.transform.localScale = Vector3.zero;
		imgBlack.SetActive(true);
		// SetUpdate(true) runs the tweens on unscaled time, so the pop-in still plays while the
		// game is paused.
		panelObject.transform.DOScale(GameSupportUI.startScale, GameSupportUI.timeStart).SetUpdate(true).SetEase(Ease.OutBack).OnComplete(() =>
		{
			panelObject.transform.DOScale(GameSupportUI.realScale, GameSupportUI.timeStart2).SetUpdate(true);
		});
	}
	public void ClickButton()
	{
        GameSetting.OnShowShop(IAP_TAB.TAB_GEM, () => Destroy(gameObject));
	}

	public void ButtonClosed()
	{
		imgBlack.gameObject.SetActive(false);
		transform.DOScale(GameSupportUI.endScale, GameSupportUI.timeClose).SetUpdate(true).OnComplete(() =>
		{
			Destroy(gameObject);
		});
	}
}
