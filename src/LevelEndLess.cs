using UnityEngine;
using UnityEngine.UI;

public class LevelEndLess : MonoBehaviour
{
	/// <summary>
	/// Set to true on every enable; Closed does not clear it.
	/// </summary>
	public static bool isLevelEndLess;

	public Image blue;

	[SerializeField]
	private GameObject[] wave;

	[SerializeField]
	private Text numFastCook, numNotFire, numDoubleCoin;

	public GameObject _FBFunctions, btnFacebook;

	// sound
	public AudioSource audio;
	/// <summary>
	/// Overwritten on each enable, so it points at the most recently enabled panel.
	/// </summary>
	public static LevelEndLess instance;

	public GameObject infor1, infor2, infor3;

	void OnEnable()
	{
		instance = this;
		blue.enabled = true;
		isLevelEndLess = true;
		infor1.SetActive(false);
		infor2.SetActive(false);
		infor3.SetActive(false);
		// Slide-in overshoots to x=100 (0.3s), swings back to -40 (0.25s) and settles at 0 (0.2s);
		// _FBFunctions appears as the final 0.2s tween starts, about 0.55s in.
		if (gameObject)
			// start effect
			LeanTween.moveLocalX(gameObject, 100, 0.3f).
			setEase (LeanTweenType.easeInOutSine).
			setOnComplete (() => {
				LeanTween.moveLocalX(gameObject, -40, 0.25f).
				setEase (LeanTweenType.easeInOutSine).
				setOnComplete (() => {
					LeanTween.moveLocalX(gameObject, 0, 0.2f).
					setEase (LeanTweenType.easeInOutSine);
					_FBFunctions.SetActive(true);
				});
			});
		// Runs at once and does not wait for the slide-in to finish.
		SetData ();

	}

	void Start()
	{
	}

	/// <summary>
	/// Overwrites every listed GameSetting count, upgrade level and timer with 3, whatever values
	/// they held before.
	/// </summary>
	private void SetData()
	{
		GameSetting.Round_Pan_Num = 3;
		GameSetting.Dish_Bugger_Num = 3;
		GameSetting.MeatUp = 3;
		GameSetting.SausageUp = 3;
		GameSetting.HotdogUp = 3;
		GameSetting.BurgerUp = 3;
		GameSetting.TomatoUp = 3;
		GameSetting.CokeUp = 3;
		GameSetting.Square_Pan_Num = 3;
		GameSetting.Dish_Hotdog_Num = 3;
		GameSetting.FriedUp = 3;
		GameSetting.MachineUp = 3;
		GameSetting.LettuceUp = 3;
		GameSetting.CheeseUp = 3;
		GameSetting.SodaUp = 3;
		GameSetting.ChetkupUp = 3;
		GameSetting.TimeMeat = 3f;
		GameSetting.TimeSausage = 3f;
		GameSetting.TimeSoda = 3f;
		GameSetting.TimeFried = 3f;

	}
		
	/// <summary>
	/// Uses estimated time so the shrink still plays if the time scale is zero.
	/// </summary>
	public void Closed ()
	{
		_FBFunctions.SetActive(false);
		blue.enabled = false;
		// shrink effect
		LeanTween.scale(gameObject, Vector3.zero, 0.3f).
		setUseEstimatedTime(true).
		setEase (LeanTweenType.easeInBack).
		setOnComplete ( () => {
			// Parks the panel off-screen at x=-1024 at full scale, which is where the next
			// slide-in starts from.
			transform.localPosition = new Vector3(-1024,0,0);
			transform.localScale = Vector3.one;
			gameObject.SetActive(false);});

		// sound effect
		SoundManager.instance.SoundButtonClosed();
		if(MapController.instance){
			MapController.instance.isCountTime=true;
			MapController.instance.isShowingHandAnimation=false;
		}

	}

	/// <summary>
	/// Only the SetActive calls after else run every time, so the other two panels are always
	/// hidden; a name other than "1", "2" or "3" does nothing.
	/// </summary>
	public void showInfo(string name)
	{
		switch (name)
		{
		case "1":
			
				if (!infor1.activeSelf)
			{
				activeInfor(infor1);
			}
				else
				DeactiveInfor(infor1);
				infor2.SetActive(false);
				infor3.SetActive(false);
			break;
		case "2":
			
				if (!infor2.activeSelf)
			{
				activeInfor(infor2);
			}
				else
				DeactiveInfor(infor2);
				infor1.SetActive(false);
				infor3.SetActive(false);
			break;
		case "3":
			
				if (!infor3.activeSelf)
			{
				activeInfor(infor3);
			}
				else
				DeactiveInfor(infor3);
				infor1.SetActive(false);
				infor2.SetActive(false);
			break;
		}
	}

	public void activeInfor(GameObject ojb)
	{
		SoundManager.instance.SoundButtonClick();
		// The object becomes active only when this 0.1-second scale tween completes.
		LeanTween.scale(ojb, Vector3.one, 0.1f).
		setUseEstimatedTime(true).
		setEase (LeanTweenType.easeInBack).
		setOnComplete (() => ojb.SetActive(true));
	}

	public void DeactiveInfor(GameObject ojb)
	{
		SoundManager.instance.SoundButtonClosed();
				ojb.SetActive(false);
				// Scale zero lets the next activeInfor grow the panel from nothing.
				ojb.transform.localScale = Vector3.zero;
	}

}
