/*
 * Unlock popup for the restaurant chosen by GameSetting.idRestaurant. SetData loads that
 * restaurant's star, level and opened-level values, fills two progress bars and picks the button
 * label. ClickButton repeats the same check, and if it passes it spends the stars, raises the
 * unlocked level and plays the construction-site unlock animation. It then schedules ShowIconRes
 * at 3 s and HideCongtruong at 3.8 s before closing the popup. Restaurant id n maps to index n − 2
 * in MapController's congtruongRes, skeletonCongtruong and iconRestaurant arrays.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class UnlockRestaurant : MonoBehaviour
{
	public int starUnlock;

	public int levelUnlock;

	public int levelOpened;

	public Text txtStarCollect;

	public Text txtLevelPlay;

	public Text txtGotoPlay;

	public Image processStar;

	public Image processLevel;

	public GameObject imgBlack;

	public GameObject panelObject;

	private bool isClicked;

	/// <summary>
	/// Assigned in OnEnable, so it holds the most recently enabled popup.
	/// </summary>
	public static UnlockRestaurant intance;

	private void OnEnable()
	{
		intance = this;
		// Reset on every open so that ClickButton acts at most once per showing.
		isClicked = false;
		SetData();
		base.transform.localScale = Vector3.one;
		panelObject.transform.localScale = Vector3.zero;
		imgBlack.SetActive(value: true);
		// The root is reset to full scale and the panel grows from zero to startScale with
		// OutBack, then settles at realScale. Independent update keeps this running regardless of
		// Time.timeScale.
		panelObject.transform.DOScale(GameSupport.GameSupportUI.startScale, GameSupport.GameSupportUI.timeStart).SetEase(Ease.OutBack).SetUpdate(isIndependentUpdate: true)
			.OnComplete(delegate
			{
				panelObject.transform.DOScale(GameSupport.GameSupportUI.realScale, GameSupport.GameSupportUI.timeStart2).SetUpdate(isIndependentUpdate: true);
			});
		SoundManager.instance.SoundButtonClick();
	}

	private void Start()
	{
	}

	private void SetData()
	{
		// Each id sets three values: stars needed, completed levels needed, and the unlock level
		// granted. For example, id 4 needs 65 stars and 70 levels and opens up to 100. For any
		// other id the fields keep their inspector or earlier values.
		if (GameSetting.idRestaurant == 2)
		{
			starUnlock = 17;
			levelUnlock = 15;
			levelOpened = 40;
		}
		else if (GameSetting.idRestaurant == 3)
		{
			starUnlock = 45;
			levelUnlock = 40;
			levelOpened = 70;
		}
		else if (GameSetting.idRestaurant == 4)
		{
			starUnlock = 65;
			levelUnlock = 70;
			levelOpened = 100;
		}
		else if (GameSetting.idRestaurant == 5)
		{
			starUnlock = 65;
			levelUnlock = 100;
			levelOpened = 130;
		}
		else if (GameSetting.idRestaurant == 6)
		{
			starUnlock = 65;
			levelUnlock = 130;
			levelOpened = 160;
		}
		else if (GameSetting.idRestaurant == 7)
		{
			starUnlock = 65;
			levelUnlock = 160;
			levelOpened = 190;
		}
		else if (GameSetting.idRestaurant == 8)
		{
			starUnlock = 65;
			levelUnlock = 190;
			levelOpened = 220;
		}
		else if (GameSetting.idRestaurant == 9)
		{
			starUnlock = 65;
			levelUnlock = 220;
			levelOpened = 250;
		}
		// Stored Levels minus one, the same count UnlockLevel compares. For example, Levels 31
		// with id 3 gives 30, shown as "30/40" with a level fill of 0.75.
		int @int = PlayerPrefsX.GetInt("Levels", 1) - 1;
		txtStarCollect.text = GameConstan.GetStar() + "/" + starUnlock;
		processStar.fillAmount = (float)GameConstan.GetStar() / (float)starUnlock;
		txtLevelPlay.text = @int + "/" + levelUnlock;
		processLevel.fillAmount = (float)@int / (float)levelUnlock;
		// The third clause stops the unlock from being offered once the stored unlock level
		// already reaches levelOpened. Only when all three clauses pass does the label use ui_157;
		// otherwise it uses ui_156.
		if (GameConstan.GetStar() >= starUnlock && @int >= levelUnlock && GameConstan.GetLevelUnlock() < levelOpened)
		{
			txtGotoPlay.text = LocalizationText.GetText("ui_157");
		}
		else
		{
			txtGotoPlay.text = LocalizationText.GetText("ui_156");
		}
	}

	public void ClickButton()
	{
		// Guards against repeat taps. ClosedPopup deactivates the object only after its tween
		// ends, so the button stays reachable during the tween.
		if (!isClicked)
		{
			isClicked = true;
			int @int = PlayerPrefsX.GetInt("Levels", 1) - 1;
			// Same three-part test as SetData, read again from storage at the moment of the click.
			if (GameConstan.GetStar() >= starUnlock && @int >= levelUnlock && GameConstan.GetLevelUnlock() < levelOpened)
			{
				// The LoadData blue overlay stays on until HideCongtruong turns it off 3.8 s
				// later. ShowIconRes runs 0.8 s before that.
				LoadData.instance.buleBg.SetActive(value: true);
				Invoke("ShowIconRes", 3f);
				Invoke("HideCongtruong", 3.8f);
				// A negative amount spends the stars. For example, 50 stars with id 3 leaves 5.
				// Every map marker is then refreshed so its "stars/target" text and unlock check
				// use the new total.
				GameConstan.AddStar(-starUnlock);
				for (int i = 0; i < MapController.instance.starUnlock.Length; i++)
				{
					MapController.instance.starUnlock[i].UpdateText();
				}
				// Raising the unlock level to levelOpened makes the third clause fail on later
				// opens. It also drives which sites HideCongtruong removes.
				GameConstan.SetlevelUnlock(levelOpened);
				if (GameSetting.idRestaurant == 2)
				{
					// Site clicks are disabled, and the Spine skeleton's starting animation
					// becomes "unlook" with looping off. Initialize(overwrite: true) reinitializes
					// the skeleton so the new starting animation takes effect.
					MapController.instance.congtruongRes[0].GetComponent<Button>().enabled = false;
					MapController.instance.skeletonCongtruong[0].startingAnimation = "unlook";
					MapController.instance.skeletonCongtruong[0].startingLoop = false;
					MapController.instance.skeletonCongtruong[0].Initialize(overwrite: true);
				}
				else if (GameSetting.idRestaurant == 3)
				{
					MapController.instance.congtruongRes[1].GetComponent<Button>().enabled = false;
					MapController.instance.skeletonCongtruong[1].startingAnimation = "unlook";
					MapController.instance.skeletonCongtruong[1].startingLoop = false;
					MapController.instance.skeletonCongtruong[1].Initialize(overwrite: true);
				}
				else if (GameSetting.idRestaurant == 4)
				{
					MapController.instance.congtruongRes[2].GetComponent<Button>().enabled = false;
					MapController.instance.skeletonCongtruong[2].startingAnimation = "unlook";
					MapController.instance.skeletonCongtruong[2].startingLoop = false;
					MapController.instance.skeletonCongtruong[2].Initialize(overwrite: true);
				}
				else if (GameSetting.idRestaurant == 5)
				{
					MapController.instance.congtruongRes[3].GetComponent<Button>().enabled = false;
					MapController.instance.skeletonCongtruong[3].startingAnimation = "unlook";
					MapController.instance.skeletonCongtruong[3].startingLoop = false;
					MapController.instance.skeletonCongtruong[3].Initialize(overwrite: true);
				}
				else if (GameSetting.idRestaurant == 6)
				{
					MapController.instance.congtruongRes[4].GetComponent<Button>().enabled = false;
					MapController.instance.skeletonCongtruong[4].startingAnimation = "unlook";
					MapController.instance.skeletonCongtruong[4].startingLoop = false;
					MapController.instance.skeletonCongtruong[4].Initialize(overwrite: true);
				}
				else if (GameSetting.idRestaurant == 7)
				{
					MapController.instance.congtruongRes[5].GetComponent<Button>().enabled = false;
					MapController.instance.skeletonCongtruong[5].startingAnimation = "unlook";
					MapController.instance.skeletonCongtruong[5].startingLoop = false;
					MapController.instance.skeletonCongtruong[5].Initialize(overwrite: true);
				}
				else if (GameSetting.idRestaurant == 8)
				{
					MapController.instance.congtruongRes[6].GetComponent<Button>().enabled = false;
					MapController.instance.skeletonCongtruong[6].startingAnimation = "unlook";
					MapController.instance.skeletonCongtruong[6].startingLoop = false;
					MapController.instance.skeletonCongtruong[6].Initialize(overwrite: true);
				}
				else if (GameSetting.idRestaurant == 9)
				{
					MapController.instance.congtruongRes[7].GetComponent<Button>().enabled = false;
					MapController.instance.skeletonCongtruong[7].startingAnimation = "unlook";
					MapController.instance.skeletonCongtruong[7].startingLoop = false;
					MapController.instance.skeletonCongtruong[7].Initialize(overwrite: true);
				}
			}
			// Runs whether or not the unlock happened, so a tap without enough stars or levels
			// just closes the popup.
			ClosedPopup();
		}
	}

	private void ShowIconRes()
	{
		// Shows the restaurant icon and hides every child of the site except the one named
		// "Spinecongtruong", leaving only the unlock animation visible.
		LoadData.instance.LoadShowLevel();
		if (GameSetting.idRestaurant == 2)
		{
			MapController.instance.iconRestaurant[0].SetActive(value: true);
			for (int i = 0; i < MapController.instance.congtruongRes[0].transform.childCount; i++)
			{
				if (MapController.instance.congtruongRes[0].transform.GetChild(i).name != "Spinecongtruong")
				{
					MapController.instance.congtruongRes[0].transform.GetChild(i).gameObject.SetActive(value: false);
				}
			}
		}
		else if (GameSetting.idRestaurant == 3)
		{
			MapController.instance.iconRestaurant[1].SetActive(value: true);
			for (int j = 0; j < MapController.instance.congtruongRes[1].transform.childCount; j++)
			{
				if (MapController.instance.congtruongRes[1].transform.GetChild(j).name != "Spinecongtruong")
				{
					MapController.instance.congtruongRes[1].transform.GetChild(j).gameObject.SetActive(value: false);
				}
			}
		}
		else if (GameSetting.idRestaurant == 4)
		{
			MapController.instance.iconRestaurant[2].SetActive(value: true);
			for (int k = 0; k < MapController.instance.congtruongRes[2].transform.childCount; k++)
			{
				if (MapController.instance.congtruongRes[2].transform.GetChild(k).name != "Spinecongtruong")
				{
					MapController.instance.congtruongRes[2].transform.GetChild(k).gameObject.SetActive(value: false);
				}
			}
		}
		else if (GameSetting.idRestaurant == 5)
		{
			MapController.instance.iconRestaurant[3].SetActive(value: true);
			for (int l = 0; l < MapController.instance.congtruongRes[3].transform.childCount; l++)
			{
				if (MapController.instance.congtruongRes[3].transform.GetChild(l).name != "Spinecongtruong")
				{
					MapController.instance.congtruongRes[3].transform.GetChild(l).gameObject.SetActive(value: false);
				}
			}
		}
		else if (GameSetting.idRestaurant == 6)
		{
			MapController.instance.iconRestaurant[4].SetActive(value: true);
			for (int m = 0; m < MapController.instance.congtruongRes[4].transform.childCount; m++)
			{
				if (MapController.instance.congtruongRes[4].transform.GetChild(m).name != "Spinecongtruong")
				{
					MapController.instance.congtruongRes[4].transform.GetChild(m).gameObject.SetActive(value: false);
				}
			}
		}
		else if (GameSetting.idRestaurant == 7)
		{
			MapController.instance.iconRestaurant[5].SetActive(value: true);
			for (int n = 0; n < MapController.instance.congtruongRes[5].transform.childCount; n++)
			{
				if (MapController.instance.congtruongRes[5].transform.GetChild(n).name != "Spinecongtruong")
				{
					MapController.instance.congtruongRes[5].transform.GetChild(n).gameObject.SetActive(value: false);
				}
			}
		}
		else
		{
			// Id 9 is handled inside this branch and then returns. Id 8 falls through to the code
			// after it. Any other id returns with no change.
			if (GameSetting.idRestaurant != 8)
			{
				if (GameSetting.idRestaurant == 9)
				{
					MapController.instance.iconRestaurant[7].SetActive(value: true);
					for (int num = 0; num < MapController.instance.congtruongRes[7].transform.childCount; num++)
					{
						if (MapController.instance.congtruongRes[7].transform.GetChild(num).name != "Spinecongtruong")
						{
							MapController.instance.congtruongRes[7].transform.GetChild(num).gameObject.SetActive(value: false);
						}
					}
				}
				return;
			}
			MapController.instance.iconRestaurant[6].SetActive(value: true);
			for (int num2 = 0; num2 < MapController.instance.congtruongRes[6].transform.childCount; num2++)
			{
				if (MapController.instance.congtruongRes[6].transform.GetChild(num2).name != "Spinecongtruong")
				{
					MapController.instance.congtruongRes[6].transform.GetChild(num2).gameObject.SetActive(value: false);
				}
			}
		}
	}

	private void HideCongtruong()
	{
		LoadData.instance.buleBg.SetActive(value: false);
		// Each site hides once the stored unlock level is one past that restaurant's levelUnlock:
		// 16 for id 2 up to 221 for id 9. So every site already passed is hidden, not only the one
		// just unlocked. For example, after id 3 sets 70, sites 0 and 1 hide.
		if (GameConstan.GetLevelUnlock() >= 16)
		{
			MapController.instance.congtruongRes[0].SetActive(value: false);
		}
		if (GameConstan.GetLevelUnlock() >= 41)
		{
			MapController.instance.congtruongRes[1].SetActive(value: false);
		}
		if (GameConstan.GetLevelUnlock() >= 71)
		{
			MapController.instance.congtruongRes[2].SetActive(value: false);
		}
		if (GameConstan.GetLevelUnlock() >= 101)
		{
			MapController.instance.congtruongRes[3].SetActive(value: false);
		}
		if (GameConstan.GetLevelUnlock() >= 131)
		{
			MapController.instance.congtruongRes[4].SetActive(value: false);
		}
		if (GameConstan.GetLevelUnlock() >= 161)
		{
			MapController.instance.congtruongRes[5].SetActive(value: false);
		}
		if (GameConstan.GetLevelUnlock() >= 191)
		{
			MapController.instance.congtruongRes[6].SetActive(value: false);
		}
		if (GameConstan.GetLevelUnlock() >= 221)
		{
			MapController.instance.congtruongRes[7].SetActive(value: false);
		}
	}

	public void ClosedPopup()
	{
		imgBlack.SetActive(value: false);
		// The backdrop hides at once, but the object deactivates only when the shrink tween
		// completes.
		base.transform.DOScale(GameSupport.GameSupportUI.endScale, GameSupport.GameSupportUI.timeClose).SetUpdate(isIndependentUpdate: true).OnComplete(delegate
		{
			base.gameObject.SetActive(value: false);
		});
		SoundManager.instance.SoundButtonClosed();
	}
}
