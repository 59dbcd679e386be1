/*
 * Grants 5 gems the first time this popup ever starts and sets fromRate on every start.
 */
using UnityEngine;

public class RatingPopup : MonoBehaviour {
    public static bool fromRate;
	
	void Start () {
        // The persisted key makes the reward one-time across sessions; it is saved right away.
        if(!PlayerPrefs.HasKey("Reward5gem_showrate"))
        {
            GameConstan.AddGem(5, true);
            /// Unity Analytics ///

            UnityAnalyticsManager.Whisk_earning(5);

            PlayerPrefs.SetInt("Reward5gem_showrate", 1);
            PlayerPrefs.Save();
        }

        fromRate = true;
    }

    public void closeRate()
    {
        GameSetting.RatingShow();
        Destroy(gameObject);
    }
}
