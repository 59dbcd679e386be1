/*
 * Shows the player's star total against numStardUnlock on a map marker. When EnoughToUnlock
 * passes, it plays the tween and shows the flight object. Start pauses both first, so they only
 * run after a passing check.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class UnlockLevel : MonoBehaviour
{
	public int numStardUnlock;

	public Text txtCard;

	public DOTweenAnimation tweenAnimation;

	public RestaurantId restaurantId;

	public GameObject animationFlight;

	private void Start()
	{
		animationFlight.SetActive(value: false);
		tweenAnimation.DOPause();
		UpdateText();
	}

	public void ClickUnlock()
	{
		Debug.LogError("unlock level");
	}

	public void UpdateText()
	{
		txtCard.text = GameConstan.GetStar() + "/" + numStardUnlock;
		if (EnoughToUnlock())
		{
			tweenAnimation.DOPlay();
			animationFlight.SetActive(value: true);
		}
	}

	private bool EnoughToUnlock()
	{
		int idRestaurant = restaurantId.idRestaurant;
		// num is the stored Levels value minus one, so the default 1 gives 0. Each case needs num
		// to equal its threshold exactly. For example, restaurant 3 with Levels 41 and 45 stars
		// gives true, but Levels 42 gives false. Ids outside 2–9 give false.
		int num = PlayerPrefsX.GetInt("Levels", 1) - 1;
		int star = GameConstan.GetStar();
		bool result = false;
		switch (idRestaurant)
		{
		case 2:
			if (num == 15 && star >= 17)
			{
				result = true;
			}
			break;
		case 3:
			if (num == 40 && star >= 45)
			{
				result = true;
			}
			break;
		case 4:
			if (num == 70 && star >= 65)
			{
				result = true;
			}
			break;
		case 5:
			if (num == 100 && star >= 65)
			{
				result = true;
			}
			break;
		case 6:
			if (num == 130 && star >= 65)
			{
				result = true;
			}
			break;
		case 7:
			if (num == 160 && star >= 65)
			{
				result = true;
			}
			break;
		case 8:
			if (num == 190 && star >= 65)
			{
				result = true;
			}
			break;
		case 9:
			if (num == 220 && star >= 65)
			{
				result = true;
			}
			break;
		}
		return result;
	}
}
