/*
 * Animates a reward pop-up made by ItemHappiness.OnCreateEffect: Start shows "x" and the amount,
 * then rises 80 local units over 0.7 seconds and deactivates itself.
 */
using DG.Tweening;
using GameSupport;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class UIRewardDailyHappiness : MonoBehaviour {
	public Text txtReward;
	public int numReward;
    public Image imgReward;
    // Use this for initialization
    void Start () {
		txtReward.text = "x" + numReward;

		LeanTween.moveLocalY(this.gameObject, this.gameObject.transform.localPosition.y + 80, 0.7f).setEase(LeanTweenType.easeOutQuad).setOnComplete(delegate {
			this.gameObject.SetActive(false);
		});
	}

    void DestroyObj()
    {
        Destroy(gameObject);
    }
}
