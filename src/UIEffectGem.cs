/*
 * Plays the gem purchase reward animation as a DOTween sequence that uses unscaled time
 * throughout, so it keeps running while the game is paused. The flow matches the coin effect.
 * Start scales the panel in and pauses one music source, and the box opens after 1 s. After
 * another 3 s the box hides and gemEffectParent moves to the top bar gem icon. There a reward
 * counter is spawned with the amount as the gem argument. Cleanup runs in two delayed steps:
 * OnHideAnimation hides the object, and onEnableMapSound resumes music and destroys it.
 */
using DG.Tweening;
using GameSupport;
using System;
using UnityEngine;
using UnityEngine.UI;
using Spine.Unity;

public class UIEffectGem : MonoBehaviour {
    public GameObject volcanoParticle, volcanoParticle2;
    public GameObject prefabReward;
    public Text txtGemQuantity;
    public GameObject gemEffectParent;
    public SkeletonAnimation animationBox;
    public SkeletonAnimation animationGem;
    private AudioSource audioSource;
    /// <summary>
    /// Gem amount set by onSetText, which UIIAPHandle calls with the gem count when no coins were
    /// bought.
    /// </summary>
    private int gem;
    /// <summary>
    /// Recorded only when BackgroudMusic is the source that gets paused, so the music is restarted
    /// only if it was playing before.
    /// </summary>
    private bool isPauseMusic;

    #region STATE
    private void Start() {
        // Stays true until onEnableMapSound finishes the sequence.
        GameSupportUI.playingEffectIAP = true;
        audioSource = GetComponent<AudioSource>();
        // Grows the panel from zero over 0.5 s. The 1 s wait before the box opens starts only
        // after the scale-in completes.
        transform.localScale = Vector3.zero;
        transform.DOScale(Vector3.one, 0.5f).SetUpdate(true).OnComplete(() => {
            DOVirtual.DelayedCall(1f, () => {
                OnPlayEffectIAP();
            }, true);
        });

        // Checks the map first, then the upgrade screen, then background music, and pauses only
        // the first one present. The resume code walks the same order.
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
        // Only the box skeleton is stepped by hand while the game is paused. animationGem is not
        // advanced here.
        if (Time.timeScale == 0) {
            animationBox.Update(Time.unscaledDeltaTime);
        }
    }
    #endregion

    /// <summary>
    /// The two 3 s calls run together. One hides the box and starts the gem flight, and the other
    /// freezes the box skeleton pose.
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
    /// The counter appears only after the 1.5 s move to the gem icon completes. Any callBack runs
    /// after it is created.
    /// </summary>
    private void OnDeactiveBoxEffect(Action callBack = null) {
        if (GameManage.instance) {
            GameManage.instance.OnSetActiveTopbarMap(false);
        }
        animationBox.gameObject.SetActive(false);
        volcanoParticle.SetActive(false);
        txtGemQuantity.gameObject.SetActive(false);
        volcanoParticle2.SetActive(true);
        gemEffectParent.transform.DOMove(TopBarMap.instance.imgGem.transform.position, 1.5f, false).SetUpdate(true).OnComplete(() => {
            OnCreateGemQuantity();
            if (callBack != null) {
                callBack();
            }
        });
        // Fades the overlays out during the flight. OnHideAnimation brings the top overlay back.
        UIIAPHandle.Instance.onSetAlphaPlay();
    }

    private TweenCallback IEOnDeactiveBoxEffect() {
        OnDeactiveBoxEffect();
        return null;
    }

    private void OnPauseAnimationBox() {
        // With timeScale 0 on the skeleton, the manual Update steps in Update leave the pose
        // unchanged.
        animationBox.timeScale = 0;
    }

    private void OnCreateGemQuantity(Action callBack = null) {
        UIRewardIAP uiRewardIAP;
        GameObject objReward = null;
        // Created under gemEffectParent, so resetting local position to zero places it on the gem
        // icon.
        objReward = Instantiate(prefabReward, Vector3.one * 1f, Quaternion.identity, gemEffectParent.transform);
        uiRewardIAP = objReward.GetComponent<UIRewardIAP>();
        objReward.transform.localPosition = Vector3.zero;
        objReward.transform.localScale = Vector3.one;
        uiRewardIAP.yPosition = 10;
        // Passes the amount as the second argument with 0 as the first, the opposite slot from the
        // coin effect.
        uiRewardIAP.onSetData(0, gem);
        if (callBack != null) {
            callBack();
        }
        DOVirtual.DelayedCall(1.5f, () => {
            OnHideAnimation();
        }, true);
    }

    /// <summary>
    /// Restores camera size and overlays, plays the completion sound and refreshes top bar amounts.
    /// It then hides the object, leaving destruction to a call 2 s later.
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
        // The pending DelayedCall keeps running after deactivation because DOTween tweens are not
        // tied to the GameObject's active state.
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
        TopBarMap.isUpdateTopBar = true;
        Destroy(gameObject);
        // Here CheckShowIapAfter runs while playingEffectIAP is still true. The coin effect clears
        // the flag first.
        IAPItem.CheckShowIapAfter();
        GameSupportUI.playingEffectIAP = false;
        return null;
    }

    /// <summary>
    /// Stores the amount for OnCreateGemQuantity and shows it as plain digits, so 120 becomes
    /// "120".
    /// </summary>
    public void onSetText(int gems) {
        gem = gems;
        txtGemQuantity.text = string.Format("{0}", gem);
    }
}
