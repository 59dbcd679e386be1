/*
 * Plays the coin purchase reward animation as a chain of DOTween calls. Every one of them runs on
 * unscaled time, so the sequence goes on while Time.timeScale is zero. Start scales the panel in
 * and pauses one background music source. One second later OnPlayEffectIAP opens the box, and 3 s
 * after that OnDeactiveBoxEffect hides the box and flies gemEffectParent to the top bar coin icon.
 * On arrival OnCreateGemQuantity spawns the reward counter. OnHideAnimation then restores the
 * camera and overlays, and onEnableMapSound resumes the music, destroys the object and clears
 * GameSupportUI.playingEffectIAP.
 */
using DG.Tweening;
using GameSupport;
using System;
using UnityEngine;
using UnityEngine.UI;
using Spine.Unity;

public class UIEffectCoinIAP : MonoBehaviour {
    public GameObject volcanoParticle, volcanoParticle2;
    public GameObject prefabReward;
    public Text txtGemQuantity;
    public GameObject gemEffectParent;
    public SkeletonAnimation animationBox;
    public SkeletonAnimation animationGem;
    private AudioSource audioSource;
    /// <summary>
    /// Set by onSetText. Despite its name, UIIAPHandle passes the coin amount here for a coin-only
    /// purchase.
    /// </summary>
    private int gem;
    /// <summary>
    /// Set only in the BackgroudMusic branch of Start, so onEnableMapSound restarts that music only
    /// if it was playing when this effect began.
    /// </summary>
    private bool isPauseMusic;

    #region STATE
    private void Start() {
        // Marks the purchase effect as running until onEnableMapSound clears it.
        GameSupportUI.playingEffectIAP = true;
        audioSource = GetComponent<AudioSource>();
        // Starting at zero scale lets the DOScale grow the panel in over 0.5 s. SetUpdate(true)
        // and the true flag on DelayedCall make both timers ignore Time.timeScale.
        transform.localScale = Vector3.zero;
        transform.DOScale(Vector3.one, 0.5f).SetUpdate(true).OnComplete(() => {
            DOVirtual.DelayedCall(1f, () => {
                OnPlayEffectIAP();
            }, true);
        });
        // At most one source is paused, checked in the order map, upgrade screen, background
        // music. onEnableMapSound resumes in that same order.
        if (MapController.instance) {
            if (MapController.instance.audioMap.isPlaying) {
                MapController.instance.audioMap.Pause();
            }
        }
        else if (UpgradeManage.intance) {
            UpgradeManage.intance.OnPauseUpgradeBGSound();
        }
        else if (BackgroudMusic.Intance) {
            isPauseMusic = BackgroudMusic.Intance.audioSouce.isPlaying;
            BackgroudMusic.Intance.PauseMusic();
        }
        if (UICameraHandle.Instance) {
            UICameraHandle.Instance.OnSetSizeCamera(true);
        }
    }

    private void Update() {
        // Spine skeletons advance with scaled time, so while the game is paused both animations
        // are stepped by hand with the unscaled delta.
        if (Time.timeScale == 0) {
            animationBox.Update(Time.unscaledDeltaTime);
            animationGem.Update(Time.unscaledDeltaTime);
        }
    }
    #endregion

    /// <summary>
    /// Both delayed calls fire 3 s after the box opens. One hides the box and starts the fly-out,
    /// and the other freezes the box skeleton. The method returns null and callers ignore the
    /// value.
    /// </summary>
    private TweenCallback OnPlayEffectIAP() {
        SoundManager.instance.Sound_OpenBoxIAP();
        volcanoParticle.SetActive(true);
        DOVirtual.DelayedCall(3f, () => {
            IEOnDeactiveBoxEffect();
        }, true);
        DOVirtual.DelayedCall(3f, () => {
            OnPauseAnimationBox();
        }, true);
        return null;
    }

    /// <summary>
    /// The reward counter is created only when the 1.5 s move to the coin icon completes, so the
    /// amount appears where the coin lands.
    /// </summary>
    private void OnDeactiveBoxEffect(Action callBack = null) {
        if (GameManage.instance) {
            GameManage.instance.OnSetActiveTopbarMap(false);
        }
        animationBox.gameObject.SetActive(false);
        volcanoParticle.SetActive(false);
        txtGemQuantity.gameObject.SetActive(false);
        volcanoParticle2.SetActive(true);
        gemEffectParent.transform.DOMove(TopBarMap.instance.imgCoin.transform.position, 1.5f, false).SetUpdate(true).OnComplete(() => {
            OnCreateGemQuantity();
            if (callBack != null) {
                callBack();
            }
        });
        // Fades both overlays out while the amount is in flight. The fade back happens later in
        // OnHideAnimation.
        UIIAPHandle.Instance.onSetAlphaPlay();
    }

    private TweenCallback IEOnDeactiveBoxEffect() {
        OnDeactiveBoxEffect();
        return null;
    }

    private void OnPauseAnimationBox() {
        // Zero skeleton timeScale freezes the box pose even though Update keeps stepping it.
        animationBox.timeScale = 0;
    }

    private void OnCreateGemQuantity(Action callBack = null) {
        UIRewardIAP uiRewardIAP;
        GameObject objReward = null;
        // Parented to gemEffectParent, which by now sits on the coin icon. The local position and
        // scale resets below centre the counter there.
        objReward = Instantiate(prefabReward, Vector3.one * 1f, Quaternion.identity, gemEffectParent.transform);
        uiRewardIAP = objReward.GetComponent<UIRewardIAP>();
        objReward.transform.localPosition = Vector3.zero;
        objReward.transform.localScale = Vector3.one;
        uiRewardIAP.yPosition = 10;
        // The amount goes in the first argument of onSetData, with 0 in the second.
        uiRewardIAP.onSetData(gem, 0);
        if (callBack != null) {
            callBack();
        }
        DOVirtual.DelayedCall(1.5f, () => {
            OnHideAnimation();
        }, true);
    }

    /// <summary>
    /// Restores the camera size and overlays and refreshes the top bar amounts. It then hides the
    /// object and leaves the final cleanup to a call 2 s later.
    /// </summary>
    private TweenCallback OnHideAnimation() {
        if (UICameraHandle.Instance) {
            UICameraHandle.Instance.OnSetSizeCamera(false);
        }
        UIIAPHandle.Instance.onSetAlphaCompleted();
        SoundManager.instance.Sound_Complete_IAP();
        TopBarMap.instance.updateCoinGem();
        DOVirtual.DelayedCall(2f, () => {
            onEnableMapSound();
        }, true);
        // Deactivating does not stop the pending DelayedCall, because DOTween tweens run apart
        // from the GameObject's active state. That is how onEnableMapSound still runs to destroy
        // the object.
        gameObject.SetActive(false);
        return null;
    }

    private TweenCallback onEnableMapSound() {
        if (GameManage.instance) {
            GameManage.instance.OnSetActiveTopbarMap(false);
        }
        if (MapController.instance) {
            if (!MapController.instance.audioMap.isPlaying) {
                MapController.instance.audioMap.UnPause();
            }
        }
        else if (UpgradeManage.intance) {
            UpgradeManage.intance.OnPlayUpgradeBGSound();
        }
        else if (isPauseMusic && BackgroudMusic.Intance) {
            BackgroudMusic.Intance.PlayMusic();
        }
        // Flags the top bar to refresh before the effect object is destroyed.
        TopBarMap.isUpdateTopBar = true;
        Destroy(gameObject);
        GameSupportUI.playingEffectIAP = false;
        IAPItem.CheckShowIapAfter();

        return null;
    }

    /// <summary>
    /// Must run before the fly-in completes, since OnCreateGemQuantity reads the stored amount. For
    /// example, 500 is stored and also shown as "500".
    /// </summary>
    public void onSetText(int gems) {
        gem = gems;
        txtGemQuantity.text = string.Format("{0}", gem);
    }
}
