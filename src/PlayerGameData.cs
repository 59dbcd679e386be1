/*
 * Copies the player's progress out of local preferences into one serializable snapshot, stores it
 * as JSON, and writes a snapshot back into preferences. The constructor reads counters, a
 * 250-entry star array and several keyed arrays from PlayerPrefs, filling in defaults for missing
 * keys. SaveData turns an instance into JSON under the P31Prefs key "PlayerGameData". LoadSave
 * reads that JSON into the shared AdsController.cloud_playerGameData, or builds a fresh snapshot
 * when nothing is stored, and CompareProgress runs SetGameData only when the snapshot is ahead on
 * completed levels. The two upload methods hand off to GPGS_CloudSave.SaveToCloud once the device
 * is online and authenticated.
 */
using System;
using UnityEngine;
using Prime31;

/// <summary>
/// JsonUtility round-trips the public fields of this Serializable class by name, so renaming a
/// field means JSON stored earlier no longer fills it.
/// </summary>
[Serializable]
public class PlayerGameData
{
	/// <summary>
	/// Holds "NO_SAVE" when the "LastSavedDate" key is absent.
	/// </summary>
	public string savedDate = string.Empty;

	public string fileName = "Cookit_Data";

	public int totalPlayerCoins;

	public int totalPlayerGems;

	public int numberLive;

    public int numberStar;

	public int completedLevels;

	public int levelUnlock;

	/// <summary>
	/// Entry i-1 mirrors the key "LevelUp"+i, so level 1 is at index 0 and level 250 at index 249.
	/// </summary>
	public int[] completeStarLevels;

	public int numberBoostPan;

	public int numberBoostOrganic;

	public int numberBoostTefon;

	public int numberBoostHappyHour;

	public int numberLolliPop;

	public int numberBoostGroceries;

	public int rewardChangeRestaurant;

	/// <summary>
	/// Each keyed array is parallel to a KeyUpgrade key list: index j belongs to key j. The writes
	/// in SetGameData rely on the list order and length matching what was saved.
	/// </summary>
	public int[] UpgradeLevelItem;

	public int[] TimeClock;

	public int[] ahievementLevel;

	public int[] ahievementScore;

	public int[] decorate;

	public int[] endless;

	/// <summary>
	/// Left empty when the "DayBuyVip1" key is absent.
	/// </summary>
	public string iapVip1;

	public string iapVip2;

	/// <summary>
	/// -1 means the key was absent when the snapshot was taken.
	/// </summary>
	public int numberRewardipaVip1;

	public int numberRewardipaVip2;

	/// <summary>
	/// The flags from here on are read as 0/1, and SetGameData copies them back only when they
	/// equal 1.
	/// </summary>
	public int starterPack;

	public int rating;

	public int loginFB;

	public int liKeFb;

	public int followPinter;

	public int followIntar;

	/// <summary>
	/// Builds a snapshot of the current local state.
	/// </summary>
	public PlayerGameData()
	{
		this.savedDate = PlayerPrefs.GetString("LastSavedDate", "NO_SAVE");
		this.totalPlayerCoins = GameConstan.GetCoin();
		this.totalPlayerGems = GameConstan.GetGem();
		this.numberLive = GameConstan.GetHeart();
		this.numberStar = GameConstan.GetStar();
		// Defaults to 1 when "Levels" is absent.
		this.completedLevels = PlayerPrefsX.GetInt("Levels", 1);
		this.levelUnlock = GameConstan.GetLevelUnlock();
		this.completeStarLevels = new int[250];
		// Loops i from 1 to 250 so that the key suffix matches the level number.
		for (int i = 1; i < 251; i++)
		{
			this.completeStarLevels[i - 1] = PlayerPrefs.GetInt("LevelUp" + i);
		}
		this.numberBoostPan = GameConstan.GetNumberNotFire();
		this.numberBoostOrganic = GameConstan.GetNumberDoubleCoin();
		this.numberBoostTefon = GameConstan.GetNumberFastCook();
		this.numberBoostHappyHour = GameConstan.GetNumberBoostStopTime();
		this.numberLolliPop = GameConstan.GetNumberCupcake();
		this.numberBoostGroceries = GameConstan.GetNumberBoostServeFast();
		this.rewardChangeRestaurant = PlayerPrefsX.GetInt("rewardChangeRestaurant", 0);
		// Each keyed array is sized from its key list at construction time. If a list grows later,
		// snapshots saved before that are shorter than the list.
		this.UpgradeLevelItem = new int[KeyUpgrade.ListAllKeyUprade.Length];
		for (int j = 0; j < KeyUpgrade.ListAllKeyUprade.Length; j++)
		{
			// Upgrade levels start at 1 when no key exists, timer values at 7, and the other
			// arrays at 0.
			this.UpgradeLevelItem[j] = PlayerPrefsX.GetInt(KeyUpgrade.ListAllKeyUprade[j], 1);
		}
		this.TimeClock = new int[KeyUpgrade.ListKeyTime.Length];
		for (int k = 0; k < KeyUpgrade.ListKeyTime.Length; k++)
		{
			this.TimeClock[k] = PlayerPrefsX.GetInt(KeyUpgrade.ListKeyTime[k], 7);
		}
		this.ahievementLevel = new int[KeyUpgrade.ListKeyAchievement.Length];
		for (int l = 0; l < KeyUpgrade.ListKeyAchievement.Length; l++)
		{
			this.ahievementLevel[l] = PlayerPrefsX.GetInt(KeyUpgrade.ListKeyAchievement[l], 0);
		}
		this.ahievementScore = new int[KeyUpgrade.ListKeyAchievementScore.Length];
		for (int m = 0; m < KeyUpgrade.ListKeyAchievementScore.Length; m++)
		{
			this.ahievementScore[m] = PlayerPrefsX.GetInt(KeyUpgrade.ListKeyAchievementScore[m], 0);
		}
		this.decorate = new int[KeyUpgrade.ListKeyDecorate.Length];
		for (int n = 0; n < KeyUpgrade.ListKeyDecorate.Length; n++)
		{
			this.decorate[n] = PlayerPrefsX.GetInt(KeyUpgrade.ListKeyDecorate[n], 0);
		}
		this.endless = new int[KeyUpgrade.ListKeyEndless.Length];
		for (int num = 0; num < KeyUpgrade.ListKeyEndless.Length; num++)
		{
			this.endless[num] = PlayerPrefsX.GetInt(KeyUpgrade.ListKeyEndless[num], 0);
		}
		this.starterPack = PlayerPrefsX.GetInt("is_buy_starter_pack", 0);
		this.rating = PlayerPrefsX.GetInt("isAlreadyRateGame", 0);
		this.loginFB = PlayerPrefsX.GetInt("isReward5GemFB", 0);
		this.liKeFb = PlayerPrefsX.GetInt("LikeFB", 0);
		this.followPinter = PlayerPrefsX.GetInt("Pinterest", 0);
		this.followIntar = PlayerPrefsX.GetInt("Twitter", 0);
		iapVip1 = string.Empty;
		if (PlayerPrefs.HasKey("DayBuyVip1"))
		{
			iapVip1 = PlayerPrefs.GetString("DayBuyVip1");
		}
		iapVip2 = string.Empty;
		if (PlayerPrefs.HasKey("DayBuyVip2"))
		{
			iapVip2 = PlayerPrefs.GetString("DayBuyVip2");
		}
		numberRewardipaVip1 = PlayerPrefsX.GetInt("com.fenroza.cookit.vip1new", -1);
		numberRewardipaVip2 = PlayerPrefsX.GetInt("com.fenroza.cookit.vip2", -1);
	}

	/// <summary>
	/// Does nothing without internet. If the user is already authenticated, it saves at once.
	/// Otherwise it starts a sign-in and saves only from the callback when sign-in succeeds, so a
	/// failed sign-in uploads nothing.
	/// </summary>
	public static void UpDataToCloud()
	{
		if (!SkeletonIRVExample.HasInternet())
		{
			return;
		}
		if (GPGS_CloudSave.Instance.Authenticated)
		{
			GPGS_CloudSave.Instance.SaveToCloud();
		}
		else
		{
			Social.localUser.Authenticate(delegate(bool success)
			{
				if (success)
				{
					GPGS_CloudSave.Instance.SaveToCloud();
				}
			});
		}
	}

	private static Action<bool> _act;

	private static Action<bool> _act_success;

	/// <summary>
	/// Stores the JSON through P31Prefs, not PlayerPrefs, so it sits apart from the keys it
	/// mirrors. It does not upload anything.
	/// </summary>
	public static void SaveData(PlayerGameData _playerData)
	{
		string value = JsonUtility.ToJson(_playerData);
		P31Prefs.setString("PlayerGameData", value);
	}

	public static void LoadSave()
	{
		string @string = P31Prefs.getString("PlayerGameData");
		// With no stored JSON, a fresh snapshot is taken from PlayerPrefs instead.
		if (string.IsNullOrEmpty(@string))
		{
			AdsController.cloud_playerGameData = new PlayerGameData();
		}
		else
		{
			AdsController.cloud_playerGameData = JsonUtility.FromJson<PlayerGameData>(@string);
		}
		// Example: with no local "Levels" key, the fresh snapshot has completedLevels 1.
		// PlayerPrefs.GetInt("Levels") returns 0, and 1 > 0, so SetGameData still runs.
		CompareProgress(AdsController.cloud_playerGameData);
	}

	/// <summary>
	/// Reads AdsController.cloud_playerGameData, so that field has to be set first, as LoadSave
	/// does. The sections below sit in separate try blocks, so a null or short array in one section
	/// stops only that section.
	/// </summary>
	public static void SetGameData()
	{
		Debug.LogError("SetGameData");
		PlayerPrefs.SetInt("PlayerCoins", AdsController.cloud_playerGameData.totalPlayerCoins);
		PlayerPrefs.SetInt("PlayerGems1", AdsController.cloud_playerGameData.totalPlayerGems);
		PlayerPrefs.SetInt("PlayerHeart", AdsController.cloud_playerGameData.numberLive);
		PlayerPrefs.SetInt("PlayerStar", AdsController.cloud_playerGameData.numberStar);
		PlayerPrefs.SetInt("Levels", AdsController.cloud_playerGameData.completedLevels);
		PlayerPrefs.SetInt("LevelUnlock", AdsController.cloud_playerGameData.levelUnlock);

		PlayerPrefs.SetInt("rewardChangeRestaurant", AdsController.cloud_playerGameData.rewardChangeRestaurant);

		// If the array is null or shorter than 250, the exception ends the loop. Levels written
		// before it stay written.
		try
		{
			for (int i = 1; i < 251; i++)
			{
				PlayerPrefs.SetInt("LevelUp" + i, AdsController.cloud_playerGameData.completeStarLevels[i - 1]);
			}
		}catch(Exception){

		}

		PlayerPrefs.SetInt("numberNotFire", AdsController.cloud_playerGameData.numberBoostPan);
		PlayerPrefs.SetInt("numberDoubleCoin", AdsController.cloud_playerGameData.numberBoostOrganic);
		PlayerPrefs.SetInt("numberFastCook", AdsController.cloud_playerGameData.numberBoostTefon);
		PlayerPrefs.SetInt("BoostTimeCharacter", AdsController.cloud_playerGameData.numberBoostHappyHour);
		PlayerPrefs.SetInt("NumberCupcake", AdsController.cloud_playerGameData.numberLolliPop);
		PlayerPrefs.SetInt("BoostFastFood", AdsController.cloud_playerGameData.numberBoostGroceries);
		// A flag is only ever set to 1 here. A 0 in the snapshot never clears a flag that is
		// already set locally.
		if (AdsController.cloud_playerGameData.starterPack == 1)
		{
			PlayerPrefs.SetInt("is_buy_starter_pack", 1);
		}
		if (AdsController.cloud_playerGameData.rating == 1)
		{
			PlayerPrefs.SetInt("isAlreadyRateGame", 1);
		}
		if (AdsController.cloud_playerGameData.loginFB == 1)
		{
			PlayerPrefs.SetInt("isReward5GemFB", 1);
		}
		if (AdsController.cloud_playerGameData.liKeFb == 1)
		{
			PlayerPrefs.SetInt("LikeFB", 1);
		}
		if (AdsController.cloud_playerGameData.followPinter == 1)
		{
			PlayerPrefs.SetInt("Pinterest", 1);
		}
		if (AdsController.cloud_playerGameData.followIntar == 1)
		{
			PlayerPrefs.SetInt("Twitter", 1);
		}
		try
		{
			for (int j = 0; j < KeyUpgrade.ListAllKeyUprade.Length; j++)
			{
				PlayerPrefs.SetInt(KeyUpgrade.ListAllKeyUprade[j], AdsController.cloud_playerGameData.UpgradeLevelItem[j]);
			}
			// After the upgrades are restored, "Pan1", "Disk1" and "DonutDishDonut" are raised
			// from 1, or from absent, to 2. These writes are skipped if the upgrade loop throws
			// first.
			if (PlayerPrefsX.GetInt("Pan1", 1) == 1)
			{
				PlayerPrefs.SetInt("Pan1", 2);
			}
			if (PlayerPrefsX.GetInt("Disk1", 1) == 1)
			{
				PlayerPrefs.SetInt("Disk1", 2);
			}
			if (PlayerPrefsX.GetInt("DonutDishDonut", 1) == 1)
			{
				PlayerPrefs.SetInt("DonutDishDonut", 2);
			}
		}catch(Exception){

		}
		try
		{
			for (int k = 0; k < KeyUpgrade.ListKeyTime.Length; k++)
			{
				PlayerPrefs.SetInt(KeyUpgrade.ListKeyTime[k], AdsController.cloud_playerGameData.TimeClock[k]);
			}
		}catch(Exception)
		{

		}
		try
		{
			for (int l = 0; l < KeyUpgrade.ListKeyAchievement.Length; l++)
			{
				// An empty array writes nothing. A shorter non-empty array throws at its first
				// missing index, and the catch ends that section.
				if (AdsController.cloud_playerGameData.ahievementLevel.Length > 0)
				{
					PlayerPrefs.SetInt(KeyUpgrade.ListKeyAchievement[l], AdsController.cloud_playerGameData.ahievementLevel[l]);
				}
			}
		}catch(Exception)
		{

		}
		try
		{
			for (int m = 0; m < KeyUpgrade.ListKeyAchievementScore.Length; m++)
			{
				if (AdsController.cloud_playerGameData.ahievementScore.Length > 0)
				{
					PlayerPrefs.SetInt(KeyUpgrade.ListKeyAchievementScore[m], AdsController.cloud_playerGameData.ahievementScore[m]);
				}
			}
		}catch(Exception)
		{

		}
		try
		{
			for (int n = 0; n < KeyUpgrade.ListKeyDecorate.Length; n++)
			{
				if (AdsController.cloud_playerGameData.decorate.Length > 0)
				{
					PlayerPrefs.SetInt(KeyUpgrade.ListKeyDecorate[n], AdsController.cloud_playerGameData.decorate[n]);
				}
			}
		}catch(Exception)
		{

		}
		try
		{
			for (int num = 0; num < KeyUpgrade.ListKeyEndless.Length; num++)
			{
				if (AdsController.cloud_playerGameData.endless.Length > 0)
				{
					PlayerPrefs.SetInt(KeyUpgrade.ListKeyEndless[num], AdsController.cloud_playerGameData.endless[num]);
				}
			}
		}catch(Exception)
		{

		}
		Debug.Log ("run in here");
		try
		{
			// VIP values are written even when they are empty or -1, so they replace local ones.
			PlayerPrefs.SetString("DayBuyVip1", AdsController.cloud_playerGameData.iapVip1);
			PlayerPrefs.SetString("DayBuyVip2", AdsController.cloud_playerGameData.iapVip2);
			PlayerPrefs.SetInt("com.fenroza.cookit.vip1new", AdsController.cloud_playerGameData.numberRewardipaVip1);
			PlayerPrefs.SetInt("com.fenroza.cookit.vip2", AdsController.cloud_playerGameData.numberRewardipaVip2);
			Debug.LogError("save cloudsyn vip cucess");
		}catch(Exception){
			Debug.LogError("save cloudsyn vip not cucess");
		}

		// Read back after the write to "Levels" above, so it holds the restored value. Most
		// thresholds are strict: a value of 5 marks TutorialDay1, TutorialCombo, TutorialRushHour,
		// TutorialSpinWheel, TutorialLevel3 and TutorialLevel4, but not TutorialBaconCheese.
		int levelComplete = PlayerPrefsX.GetInt("Levels", 1);
		Debug.LogError("levelComplete="+levelComplete);
		if (levelComplete > 1)
		{
			PlayerPrefs.SetInt("TutorialDay1", 1);
		}
		if (levelComplete > 3)
		{
			PlayerPrefs.SetInt("TutorialCombo", 1);
		}
		if (levelComplete > 4)
		{
			PlayerPrefs.SetInt("TutorialRushHour", 1);
		}
		if (levelComplete > 5)
		{
			PlayerPrefs.SetInt("TutorialBaconCheese", 1);
		}
		if (levelComplete > 8)
		{
			PlayerPrefs.SetInt("TutorialUseCake", 1);
		}
		if (levelComplete > 9)
		{
			PlayerPrefs.SetInt("TutorialTomato", 1);
		}
		if (levelComplete > 10)
		{
			PlayerPrefs.SetInt("TutorialBoostHappyHour", 1);
		}
		if (levelComplete > 15)
		{
			PlayerPrefs.SetInt("TutorialBoostGroceries", 1);
		}
		if (levelComplete > 15)
		{
			PlayerPrefs.SetInt("CakeShopChocolateIcing", 1);
		}
		if (levelComplete > 131)
		{
			PlayerPrefs.SetInt("TutorialDay1Res4", 1);
		}
		if (levelComplete > 132)
		{
			PlayerPrefs.SetInt("TutorialDay2Res4", 1);
		}
		if (levelComplete > 41)
		{
			PlayerPrefs.SetInt("TutorialRes2Day1", 1);
		}
		if (levelComplete > 71)
		{
			PlayerPrefs.SetInt("TutorialDay1Res3", 1);
		}
		if (levelComplete > 101)
		{
			PlayerPrefs.SetInt("TutorialSubwayDay1", 1);
		}
		if (levelComplete > 161)
		{
			PlayerPrefs.SetInt("TutorialPizzaDay1", 1);
		}
		if (levelComplete > 191)
		{
			PlayerPrefs.SetInt("TutorialSeafoodDay1", 1);
		}
		if (levelComplete > 221)
		{
			PlayerPrefs.SetInt("CreamDay1", 1);
		}
		// This one is inclusive, so level 11 already marks it.
		if (levelComplete >= 11)
		{
			PlayerPrefs.SetInt("TutorialConnectFB", 1);
		}
		if (levelComplete > 14)
		{
			PlayerPrefs.SetInt("TutorialLevel13", 1);
		}
		if (levelComplete > 8)
		{
			PlayerPrefs.SetInt("TutorialLevel8", 1);
		}
		// Uses the "LevelUnlock" value written above, with 15 as the default, so these three are
		// marked only when it exceeds 15.
		if (PlayerPrefsX.GetInt("LevelUnlock", 15) > 15)
		{
			PlayerPrefs.SetInt("TutorialOpenRestaurant", 1);
			PlayerPrefs.SetInt("TutorialEnterStar2", 1);
			PlayerPrefs.SetInt("TutorialEnterStar1", 1);
		}
		if (levelComplete > 2)
		{
			PlayerPrefs.SetInt("TutorialSpinWheel", 1);
		}
		if (levelComplete > 3)
		{
			PlayerPrefs.SetInt("TutorialLevel3", 1);
		}
		if (levelComplete > 4)
		{
			PlayerPrefs.SetInt("TutorialLevel4", 1);
		}
		if (levelComplete > 5)
		{
			PlayerPrefs.SetInt("TutorialUpgrade", 1);
		}
		// Sees "Pan1" after the bump to 2 above, so only a restored upgrade level of 3 or more
		// marks it.
		if (PlayerPrefsX.GetInt("Pan1", 1) >= 3)
		{
			PlayerPrefs.SetInt("TutorialUpgrade1", 1);
		}
		if (PlayerPrefsX.GetInt("Disk1", 1) >= 3)
		{
			PlayerPrefs.SetInt("TutorialUpgrade", 1);
		}
		if (levelComplete > 6)
		{
			PlayerPrefs.SetInt("TutorialLevel6", 1);
		}
		if (levelComplete > 7)
		{
			PlayerPrefs.SetInt("TutorialLevel7", 1);
			PlayerPrefs.SetInt("TutorialDecorate", 1);
			Debug.LogError("levelComplete > 7");
		}
		// Exactly at 7, the result depends on "DecorateBurgercar1". When it is 0 or absent, the
		// decoration keys and TutorialDecorate are deleted so that step is shown again. Otherwise
		// both tutorials are marked as seen.
		if (levelComplete == 7)
		{
			if (PlayerPrefsX.GetInt("DecorateBurgercar1", 0) == 0)
			{
				PlayerPrefs.DeleteKey("Dem1car1");
				PlayerPrefs.DeleteKey("DecorateBurgerUsecar");
				PlayerPrefs.DeleteKey("DecorateBurgercar1");
				PlayerPrefs.DeleteKey("DecorateBurgerLevel");
				PlayerPrefs.DeleteKey("TutorialDecorate");
				Debug.LogError("levelComplete = 7");
			}
			else
			{
				PlayerPrefs.SetInt("TutorialLevel7", 1);
				PlayerPrefs.SetInt("TutorialDecorate", 1);
			}
		}
		if (levelComplete > 8)
		{
			PlayerPrefs.SetInt("TutorialLevel8", 1);
		}
		if (levelComplete > 12)
		{
			PlayerPrefs.SetInt("TutorialLevel12", 1);
		}
		if (levelComplete > 14)
		{
			PlayerPrefs.SetInt("TutorialLevel14", 1);
		}
		if (levelComplete > 15)
		{
			PlayerPrefs.SetInt("TutorialLevel15", 1);
		}
		if (levelComplete > 19)
		{
			PlayerPrefs.SetInt("TutorialLevel19", 1);
		}
		Debug.LogError("tutorial upgrade="+PlayerPrefs.HasKey("TutorialUpgrade"));
	}

	/// <summary>
	/// Restores only when the snapshot is strictly ahead. On a tie, or when local progress is
	/// further, the local data stays as it is.
	/// </summary>
	private static void CompareProgress(PlayerGameData playerGameDataFromCloud)
	{
		if (playerGameDataFromCloud.completedLevels > PlayerPrefs.GetInt("Levels"))
		{
			SetGameData();
		}
	}

	/// <summary>
	/// Unlike UpDataToCloud, this returns at once when the user is not authenticated, so it never
	/// starts a sign-in.
	/// </summary>
	public static void UpDataToCloudReset()
	{
		if (!GPGS_CloudSave.Instance.Authenticated)
		{
			return;
		}
		if (!SkeletonIRVExample.HasInternet())
		{
			return;
		}
		if (GPGS_CloudSave.Instance.Authenticated)
		{
			GPGS_CloudSave.Instance.SaveToCloud();
		}
		else
		{
			Social.localUser.Authenticate(delegate(bool success)
			{
				if (success)
				{
					GPGS_CloudSave.Instance.SaveToCloud();
				}
			});
		}
	}
}
