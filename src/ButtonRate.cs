/*
 * Shows a rate button only when RatingPopup.fromRate is set, and on tap asks for a review, records
 * the rating and hides the button.
 */
using UnityEngine;

public class ButtonRate : MonoBehaviour
{
	private void Start()
	{
		if (!RatingPopup.fromRate)
		{
			base.gameObject.SetActive(value: false);
		}
	}

	public void SendRate()
	{
		string text = SystemInfo.operatingSystem;
		// Drops the first four characters of the OS string, then matches version substrings; a
		// match requests the in-app review, otherwise a store page opens.
		text = text.Substring(4, text.Length - 4);
		if (text.Contains("10.3") || text.Contains("10.4") || text.Contains("10.11") || text.Contains("11.") || text.Contains("12.") || text.Contains("13.") || text.Contains("14."))
		{
			NativeReviewRequest.RequestReview();
		}
		else
		{
			Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.app");
		}
		PlayerPrefs.SetInt("isAlreadyRateGame", 1);
		SoundManager.instance.SoundButtonClick();
		base.gameObject.SetActive(value: false);
	}
}
