/*
 * Spends a stored boost that completes every customer's order at once. Start loads the count under
 * the key "BoostFastFood", which BoostServeFast also uses, so both classes read and write one
 * count. ServeFast takes one charge, saves it, calls CompleteOder on each PlayerController under
 * the background, and refreshes the top-bar progress that GameSetting.isFinish selects.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class BoostFastFood : MonoBehaviour {
    public const string KeyServeFast = "BoostFastFood";
	public Text textNumber;
	public static int numberFastFood;
    void Start()
    {
        // The value 5 is passed as the default here, while BoostServeFast passes 3 for the same
        // key.
        numberFastFood = PlayerPrefsX.GetInt(KeyServeFast, 5);
        textNumber.text = numberFastFood.ToString();
    }
	public void ServeFast()
	{
		// With no charges left nothing is spent and no order is completed.
		if (numberFastFood <= 0)
			return;
		numberFastFood --;
		textNumber.text = numberFastFood.ToString();
        PlayerPrefs.SetInt(KeyServeFast, numberFastFood);
        // Every PlayerController below Background is served, whether or not it has an order.
        PlayerController[] arrs = GameManage.instance.Background.transform.GetComponentsInChildren<PlayerController>();
		foreach(var arr1 in arrs)
		{
			arr1.CompleteOder();
		}
        // Only the listed product ids refresh a progress bar; any other value skips the refresh.
        switch (GameSetting.isFinish)
        {
            case GameSetting.IDPRODUCT_COIN1:
            case GameSetting.IDPRODUCT_COIN2:
            case GameSetting.IDPRODUCT_COIN3:
            case GameSetting.IDPRODUCT_COIN4:
            case GameSetting.IDPRODUCT_COIN5:
            case GameSetting.IDPRODUCT_COIN6:
            case GameSetting.IDPRODUCT_COIN7:
            case GameSetting.IDPRODUCT_COIN8:
                TopBar.instance.updateProgressCoin();
                break;
            case GameSetting.IDPRODUCT_DIAMOND1:
            case GameSetting.IDPRODUCT_DIAMOND5:
            case GameSetting.IDPRODUCT_DIAMOND7:
            case GameSetting.IDPRODUCT_DIAMOND9:
            case GameSetting.IDPRODUCT_DIAMOND10:
            case GameSetting.IDPRODUCT_DIAMOND11:
                TopBar.instance.updateProgressGem();
                break;
            case GameSetting.IDPRODUCT_HANDDLE_HEART_1:
            case GameSetting.IDPRODUCT_HANDDLE_HEART_2:
            case GameSetting.IDPRODUCT_HANDDLE_HEART_3:
            case GameSetting.IDPRODUCT_HANDDLE_HEART_4:
            case GameSetting.IDPRODUCT_HANDDLE_HEART_5:
            case GameSetting.IDPRODUCT_HANDDLE_HEART_6:
                TopBar.instance.updateProgressHeart();
                break;
        }
        
	}
}
