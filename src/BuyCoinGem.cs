/*
 * Drives the coin or gem purchase popup. On enable, if SkeletonIRVExample reports no internet, it
 * shows the not-enough-gem or not-enough-coin notice and hides itself; otherwise it marks the shop
 * screen open and scales in. Closing clears that flag and, when a GameManage instance exists,
 * restores whichever buy popup sits beneath it; it also resumes the map timer. The starter-pack
 * button is hidden once the bought-starter-pack PlayerPrefs value is 1, checked on enable and
 * again every frame. The remaining handlers refresh the top bar or spawn the free-reward and
 * starter-pack prefabs under the scene's Canvas.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

[RequireComponent (typeof(InternetReachabilityVerifier))]
public class BuyCoinGem : MonoBehaviour {

    public GameObject starterPack;
    public GameObject starterPackBtn;
    /// <summary>
    /// Chooses which notice OnEnable shows when offline: true gives the gem notice, false the coin
    /// notice.
    /// </summary>
    public bool isGemPopup;
    public GameObject freePanel;

    void OnEnable () {
    
        SoundManager.instance.SoundButtonClick ();
        // The connection check runs before the scale-in, so without internet the popup never
        // animates in. Its scale is zeroed before it is deactivated, so the next enable tweens up
        // from zero.
        if (!SkeletonIRVExample.HasInternet() && isGemPopup) {
            GameSetting.PopupNotEnoughGem ();
            transform.localScale = Vector3.zero;
            gameObject.SetActive (false);
            return;
        }else if (!SkeletonIRVExample.HasInternet() && !isGemPopup) {
            GameSetting.PopupNotEnoughCoin ();
            transform.localScale = Vector3.zero;
            gameObject.SetActive (false);
            return;
        } else {
            GameSetting.is_IAP_Screen = true;
            // setUseEstimatedTime makes the tween run on LeanTween's estimated time rather than
            // scaled game time.
            LeanTween.scale (gameObject, Vector3.one, 0.2f).setUseEstimatedTime (true).setEase (LeanTweenType.easeOutBack);
        }
        // PlayerPrefs.GetInt returns 0 for a missing key, so the button stays visible unless the
        // purchase flag was stored as exactly 1.
        if (PlayerPrefs.GetInt ("is_buy_starter_pack") == 1) {
            if (starterPackBtn) {
                starterPackBtn.SetActive (false);
            }
        }
    }


    void Start() {
		GameSetting._isIap = true;
    }

	void Update()
	{
		// Repeats the OnEnable check every frame, so the button disappears as soon as the purchase
		// flag is written while the popup is open.
		if (starterPackBtn && starterPackBtn.active) {  
			if (PlayerPrefs.GetInt ("is_buy_starter_pack") == 1) {
				if (starterPackBtn) {
					starterPackBtn.SetActive (false);
				}
			}
		}
	}

    //Sự kiện đóng popup
    public void ClosedPopup()
	{
		GameSetting.is_IAP_Screen = false;
		// Start sets _isIap to true, so once this component has started, closing calls ShowSPScale
		// unless other code cleared the flag.
		if (GameSetting._isIap) {
			GameSetting.ShowSPScale ();
		}
        // Inside a level the underlying buy popup is rescaled back to full size and this popup is
        // hidden at once; on the map it shrinks first and is hidden when the tween ends.
        if (GameManage.instance)
        {
            //dong popup buy cao nhat
            if(GameManage.instance._CusBuy.activeInHierarchy)
            {
                GameManage.instance._CusBuy.transform.localScale = Vector3.one;
            }
            else
            {
                GameManage.instance._CusBuyTime.transform.localScale = Vector3.one;
            }
            transform.localScale = Vector3.zero;
            gameObject.SetActive(false);
        }
        else
        {
            //dong popup buy trong map
            if (gameObject)
            {
                // The popup is deactivated in the completion callback, after the 0.2 s shrink has
                // finished.
                LeanTween.scale(gameObject, Vector3.zero, 0.2f).setUseEstimatedTime(true).setEase(LeanTweenType.easeInBack).setOnComplete(() =>
                {
                    gameObject.SetActive(false);
                });
            }
        }

        SoundManager.instance.SoundButtonClosed ();
        if (MapController.instance) {
            MapController.instance.isCountTime = true;
            MapController.instance.isShowingHandAnimation = false;
        }
    }

    //reload tien
    public void addMoreCoin()
    {
        if(TopBarMap.instance)
        {
            TopBarMap.instance.updateCoinGem();
        }
    }
    //reload ngoc
    public void addMoreGem()
    {
		if (TopBarMap.instance) {
			TopBarMap.instance.updateCoinGem ();
		}
    }

    public void activeStarterPack()
    {
        SoundManager.instance.SoundButtonClick();
        starterPack.SetActive(true);
    }
    public void FreeCoinGemShowGem()
    {
        GameConstan.gemChoose = true;
        GameConstan.coinChoose = false;
        // The choice flags are set before the prefab is created. The new instance is parented
        // under the object named Canvas, then reset to the centre and to unit scale.
        GameObject g = Instantiate(Resources.Load("Prefab/FreeCoinGem") as GameObject);
        g.transform.parent = GameObject.Find("Canvas").transform;
        g.transform.localPosition = Vector3.zero;
        g.transform.localScale = Vector3.one;
    }
    public void FreeCoinGemShowCoins()
    {
        GameConstan.coinChoose = true;
        GameConstan.gemChoose = false;
        GameObject g = Instantiate(Resources.Load("Prefab/FreeCoinGem") as GameObject);
        g.transform.parent = GameObject.Find("Canvas").transform;
        g.transform.localPosition = Vector3.zero;
        g.transform.localScale = Vector3.one;
        
    }

    public void StartterPackShow()
    {
        // Each call creates a new starter-pack instance under Canvas; nothing here removes earlier
        // ones.
        GameObject g = Instantiate(Resources.Load("Prefab/StarterPack") as GameObject);
        g.transform.parent = GameObject.Find("Canvas").transform;
        g.transform.localPosition = Vector3.zero;
        g.transform.localScale = Vector3.one;
        
    }

}
