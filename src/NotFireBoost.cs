/*
 * Drives one booster slot in the level UI and shows it as active, locked, or available with either
 * a count or a buy button. OnEnable picks the layout from GameConstan.notFire, the tutorial key,
 * the level number and the count from GameConstan.GetNumberNotFire. ClickUsed flips the static
 * isUsed flag and copies the choice into GameConstan.notFire and GameSetting.useBoost1, which the
 * next OnEnable reads back. Refresh redraws only the count or buy-button part. The static instance
 * always points at the slot enabled most recently.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class NotFireBoost : MonoBehaviour
{
    public Image imageLock;
    public Image itemBoost;
    public Text numberText;
    public GameObject btnBuyBoost;
    public GameObject UsedBoost;
    public GameObject popUpBuyBoost;
    public GameObject blueBG;
    public GameObject iconUsed;
    public GameObject objIcon;
    public GameObject iconBoostNormal;
    public GameObject popupBuy;

    /// <summary>
    /// Selection state that ClickUsed toggles; OnEnable resets it to false whenever the boost is
    /// not already active in a running game.
    /// </summary>
    public static bool isUsed;
    /// <summary>
    /// Set to true only when the boost is switched on while GameManage.instance exists, and cleared
    /// on each enable or switch-off.
    /// </summary>
    public static bool isUsedFromPause;
    /// <summary>
    /// When true, switching the boost on leaves the count text as it is instead of showing one
    /// less.
    /// </summary>
    public static bool isTutorial;
    /// <summary>
    /// Count cached from GameConstan.GetNumberNotFire by OnEnable or Refresh; when it is 0,
    /// ClickUsed only plays the click sound.
    /// </summary>
    private int numberBoost;
    [SerializeField]
    private Sprite bgTouch, bgNormal;
    [SerializeField]
    private Image bg;
    [SerializeField]
    GameObject Check;
    public static NotFireBoost instance;
    void OnEnable()
    {
        instance = this;
        isUsedFromPause = false;
        Check.SetActive(false);
        // This branch covers a running game whose boost is already switched on: the slot shows as
        // selected and cannot be toggled.
        if (GameManage.instance && GameConstan.notFire)
        {
            blueBG.SetActive(false);
            bg.sprite = bgTouch;
            if (objIcon)
            {
                objIcon.SetActive(true);
                Check.SetActive(true);
                iconBoostNormal.SetActive(false);
                bg.sprite = bgTouch;
            }
            // Disabling the Button component blocks clicks on the item, so the active boost cannot
            // be switched off from here.
            itemBoost.gameObject.GetComponent<Button>().enabled = false;
            imageLock.gameObject.SetActive(false);
            itemBoost.gameObject.SetActive(true);
            numberBoost = GameConstan.GetNumberNotFire();
            btnBuyBoost.SetActive(false);
            UsedBoost.SetActive(true);
            numberText.text = "" + numberBoost;
        }
        else
        {
            // In every other case the selection is cleared, so a boost picked earlier does not
            // carry over unless a game is running.
            isUsed = false;
            GameConstan.notFire = false;

            if (objIcon)
            {
                objIcon.SetActive(false);
                iconBoostNormal.SetActive(true);
                bg.sprite = bgNormal;
            }

            // && binds tighter than ||, so the slot is locked when (no tutorial key and level
            // below 12) or on any endless level; for example, level 5 without the key is locked,
            // and level 30 endless is locked too.
            if (!PlayerPrefs.HasKey("TutorialLevel12") && GameSetting.Num_Levels < 12 || GameSetting.isEndlessLv)
            {
                imageLock.gameObject.SetActive(true);
                itemBoost.gameObject.SetActive(false);
            }
            else
            {
                imageLock.gameObject.SetActive(false);
                itemBoost.gameObject.SetActive(true);
                blueBG.SetActive(true);
                if (iconUsed)
                {
                    iconUsed.SetActive(false);
                }
                numberBoost = GameConstan.GetNumberNotFire();
                // With no boosts left, the buy button replaces the counter.
                if (numberBoost == 0)
                {
                    btnBuyBoost.SetActive(true);
                    UsedBoost.SetActive(false);

                }
                else
                {
                    btnBuyBoost.SetActive(false);
                    UsedBoost.SetActive(true);
                    numberText.text = "" + numberBoost;
                }
            }
        }
    }

    /// <summary>
    /// Re-reads the count and switches between buy button and counter, the same way as the unlocked
    /// branch of OnEnable, without touching the lock or selection visuals.
    /// </summary>
    public void Refresh()
    {
        numberBoost = GameConstan.GetNumberNotFire();
        if (numberBoost == 0)
        {
            btnBuyBoost.SetActive(true);
            UsedBoost.SetActive(false);

        }
        else
        {
            btnBuyBoost.SetActive(false);
            UsedBoost.SetActive(true);
            numberText.text = "" + numberBoost;
        }
    }
    /// <summary>
    /// Waits 0.8 s, pops the slot to 1.2 × 1.1 and back to 1, then adds a star prefab from
    /// Resources as a child at the local origin with scale one.
    /// </summary>
    IEnumerator AnimationOpen()
    {
        yield return new WaitForSeconds(0.8f);
        LeanTween.scale(this.gameObject, new Vector3(1.2f, 1.1f, 1), 0.3f).setEase(LeanTweenType.easeOutBack).setOnComplete(() =>
        {
            LeanTween.scale(this.gameObject, Vector3.one, 0.3f).setEase(LeanTweenType.easeInBack);
        });
        GameObject starUpgrade = GameObject.Instantiate(Resources.Load("Prefab/starUpgrade"), Vector3.one, Quaternion.identity) as GameObject;
        starUpgrade.transform.parent = this.transform;
        starUpgrade.transform.localScale = Vector3.one;
        starUpgrade.transform.localPosition = Vector3.zero;
        starUpgrade.SetActive(true);
    }

    /// <summary>
    /// Plays a squash (1.03, 0.97), a stretch (0.97, 1.03) and a settle to 1, and only when no
    /// tween is already running on this object, so rapid clicks do not stack animations.
    /// </summary>
    void ScaleButton()
    {
        if (!LeanTween.isTweening(this.gameObject))
        {
            LeanTween.scale(this.gameObject, new Vector3(0.03f + 1f, 1 - 0.03f, 1), 0.1f).setEase(LeanTweenType.easeInBack).setUseEstimatedTime(true).setOnComplete(() =>
            {
                LeanTween.scale(this.gameObject, new Vector3(1 - 0.03f, 0.03f + 1, 1), 0.15f).setEase(LeanTweenType.easeOutBack).setUseEstimatedTime(true).setOnComplete(() =>
                {
                    LeanTween.scale(this.gameObject, Vector3.one, 0.2f).setEase(LeanTweenType.easeOutBack).setUseEstimatedTime(true);
                });
            });
        }

    }
    public void ClickUsed()
    {
        SoundManager.instance.SoundBoostClick();
        if (numberBoost == 0)
            return;
        // The same click both selects and deselects the boost; the branches below keep the global
        // flags in step with isUsed.
        isUsed = !isUsed;
        if (isUsed)
        {
            blueBG.SetActive(false);
            GameConstan.notFire = true;
            GameSetting.useBoost1 = true;
            Check.SetActive(true);
            ScaleButton();
            bg.sprite = bgTouch;
            if (objIcon)
            {
                objIcon.SetActive(true);
                iconBoostNormal.SetActive(false);
            }

            GameSetting.LogEvent("Click_use_booster1_lvlscreen", 1);
            UnityAnalyticsManager.boost_lvscreen_teflon_clicked();
            if (GameManage.instance)
            {
                isUsedFromPause = true;
            }
            if (!isTutorial)
            {
                // Shows the count as if one were spent without changing numberBoost; for example,
                // 3 boosts display as 2, and switching off shows 3 again.
                numberText.text = "" + (numberBoost - 1);
            }

            // When the map is open and the recommended booster is PAN, its recommendation group is
            // hidden while the boost is selected.
            if (MapController.instance && GameSetting._boost_recoment == GameSupport.BOOST_RECOMENT.PAN)
            {
                LevelScreen.instance.groupRecoment.SetActive(false);
            }
            if (LevelScreen.instance)
            {
                LevelScreen.instance.OnShowBoostDescription(GameSupport.BOOST_RECOMENT.PAN);
            }
        }
        else
        {
            blueBG.SetActive(true);
            GameConstan.notFire = false;
            GameSetting.useBoost1 = false;
            ScaleButton();
            Check.SetActive(false);
            bg.sprite = bgNormal;
            if (objIcon)
            {
                objIcon.SetActive(false);
                iconBoostNormal.SetActive(true);
            }
            if (GameManage.instance)
            {
                isUsedFromPause = false;
                iconUsed.SetActive(false);
            }
            // Restores the full stored count that was shown before the preview.
            numberText.text = "" + numberBoost;
            if (MapController.instance && GameSetting._boost_recoment == GameSupport.BOOST_RECOMENT.PAN)
            {
                LevelScreen.instance.groupRecoment.SetActive(true);
            }
            if (LevelScreen.instance)
            {
                LevelScreen.instance.OnHideBoostDescription();
            }
        }
    }
    /// <summary>
    /// Stores 1 in GameSetting.chooseBoost before opening popupBuy, logs the click and plays the
    /// button sound.
    /// </summary>
    public void ClickBuy()
    {
        SoundManager.instance.SoundButtonClick();
        GameSetting.chooseBoost = 1;
        GameSetting.LogEvent("Click_buy_booster1_lvlscreen", 1);
        popupBuy.SetActive(true);
    }

    public void CallBoostShop()
    {
        GameSetting._callBoostShop = true;
        GameSetting.BoostShopShow();
    }
}
