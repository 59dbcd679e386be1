/*
 * Plays a purchase reward sequence and then destroys itself. After the popup scales in, a chain of
 * delayed calls runs: 3 s later the box effect starts, and 3 s after that the box is hidden and
 * the gem and coin groups fly to the top bar icons. The gem arrival spawns a reward prefab, 1.5 s
 * later the popup hides and restores camera size and UI alpha, and 2 s after that background audio
 * resumes. onSetText must run before the gem arrival, since the prefab gets the stored amounts.
 * The static playingEffectIAP flag is true from Start until that final cleanup.
 */
using System;
using DG.Tweening;
using DG.Tweening.Core;
using Spine.Unity;
using UnityEngine;
using UnityEngine.UI;

public class UIEffectCoinGem : MonoBehaviour
{
    public GameObject volcanoParticle;

    public GameObject volcanoParticle2;

    public GameObject volcanoParticle3;

    public GameObject prefabReward;

    public GameObject gemEffectParent;

    public GameObject coinEffectParent;

    public Text txtGemQuantity;

    public Text txtCoinQuantity;

    public SkeletonAnimation animationBox;

    public SkeletonAnimation animationGem;

    public SkeletonAnimation animationCoin;

    private int gem;

    private int coin;

    private bool isPauseMusic;

    private Tween tween;

    public bool isComplete { get; private set; }

    private void Start()
    {
        GameSupport.GameSupportUI.playingEffectIAP = true;
        isComplete = false;
        base.transform.localScale = Vector3.zero;
        base.transform.DOScale(Vector3.one, 0.5f).SetUpdate(isIndependentUpdate: true).OnComplete(delegate
        {
            DOVirtual.DelayedCall(3f, delegate
            {
                OnPlayEffectIAP();
            });
        });
        // Only the first background audio source found in this order is paused; onEnableMapSound
        // resumes the same one, background music only if it was playing.
        if ((bool)MapController.instance)
        {
            if (MapController.instance.audioMap.isPlaying)
            {
                MapController.instance.audioMap.Pause();
            }
        }
        else if ((bool)UpgradeManage.intance)
        {
            UpgradeManage.intance.OnPauseUpgradeBGSound();
        }
        else if ((bool)BackgroudMusic.Intance)
        {
            isPauseMusic = BackgroudMusic.Intance.audioSouce.isPlaying;
            BackgroudMusic.Intance.PauseMusic();
        }
        if ((bool)UICameraHandle.Instance)
        {
            UICameraHandle.Instance.OnSetSizeCamera(IsActive: true);
        }
    }

    /// <summary>
    /// While timeScale is zero the Spine animations are advanced by hand with unscaled time, so
    /// they keep playing alongside the independent-update tweens.
    /// </summary>
    private void Update()
    {
        if (Time.timeScale == 0f)
        {
            animationBox.Update(Time.unscaledDeltaTime);
            animationGem.Update(Time.unscaledDeltaTime);
            animationCoin.Update(Time.unscaledDeltaTime);
        }
    }

    /// <summary>
    /// Both 3-second calls fire together: the box effect is torn down and the box animation frozen
    /// at the same moment.
    /// </summary>
    private TweenCallback OnPlayEffectIAP()
    {
        SoundManager.instance.Sound_OpenBoxIAP();
        volcanoParticle.SetActive(value: true);
        DOVirtual.DelayedCall(3f, delegate
        {
            IEOnDeactiveBoxEffect();
        });
        DOVirtual.DelayedCall(3f, delegate
        {
            OnPauseAnimationBox();
        });
        return null;
    }

    /// <summary>
    /// A supplied callBack would run once for each of the two arrivals; IEOnDeactiveBoxEffect
    /// passes none, and only the gem arrival continues the chain.
    /// </summary>
    private void OnDeactiveBoxEffect(Action callBack = null)
    {
        if ((bool)GameManage.instance)
        {
            GameManage.instance.OnSetActiveTopbarMap(toActive: false);
        }
        animationBox.gameObject.SetActive(value: false);
        volcanoParticle.SetActive(value: false);
        txtGemQuantity.gameObject.SetActive(value: false);
        txtCoinQuantity.gameObject.SetActive(value: false);
        volcanoParticle2.SetActive(value: true);
        volcanoParticle3.SetActive(value: true);
        gemEffectParent.transform.DOMove(TopBarMap.instance.imgGem.transform.position, 1.5f).SetUpdate(isIndependentUpdate: true).OnComplete(delegate
        {
            OnCreateGemQuantity();
            callBack?.Invoke();
        });
        coinEffectParent.transform.DOMove(TopBarMap.instance.imgCoin.transform.position, 1.5f).SetUpdate(isIndependentUpdate: true).OnComplete(delegate
        {
            callBack?.Invoke();
        });
        if ((bool)UIIAPHandle.Instance)
        {
            UIIAPHandle.Instance.onSetAlphaPlay();
        }
        else if ((bool)UIStarterPack.Instance)
        {
            UIStarterPack.Instance.onSetAlphaPlay();
        }
    }

    private TweenCallback IEOnDeactiveBoxEffect()
    {
        OnDeactiveBoxEffect();
        return null;
    }

    private void OnPauseAnimationBox()
    {
        animationBox.timeScale = 0f;
    }

    private void OnCreateGemQuantity(Action callBack = null)
    {
        UIRewardIAP uIRewardIAP = null;
        // The spawn position given here is overridden at once by resetting local position and
        // scale under gemEffectParent.
        GameObject gameObject = UnityEngine.Object.Instantiate(prefabReward, Vector3.one, Quaternion.identity, gemEffectParent.transform);
        uIRewardIAP = gameObject.GetComponent<UIRewardIAP>();
        gameObject.transform.localPosition = Vector3.zero;
        gameObject.transform.localScale = Vector3.one;
        uIRewardIAP.yPosition = 10f;
        // onSetData takes coins first, then gems, the same order as onSetText.
        uIRewardIAP.onSetData(coin, gem);
        callBack?.Invoke();
        DOVirtual.DelayedCall(1.5f, delegate
        {
            OnHideAnimation();
        });
    }

    private TweenCallback OnHideAnimation()
    {
        if ((bool)UICameraHandle.Instance)
        {
            UICameraHandle.Instance.OnSetSizeCamera(IsActive: false);
        }
        if ((bool)UIIAPHandle.Instance)
        {
            UIIAPHandle.Instance.onSetAlphaCompleted();
        }
        else if ((bool)UIStarterPack.Instance)
        {
            UIStarterPack.Instance.onSetAlphaCompleted();
        }
        SoundManager.instance.Sound_Complete_IAP();
        TopBarMap.instance.updateCoinGem();
        // DOTween calls are not tied to the object's active state, so this still fires after the
        // deactivation below and does the final cleanup.
        DOVirtual.DelayedCall(2f, delegate
        {
            onEnableMapSound();
        });
        base.gameObject.SetActive(value: false);
        return null;
    }

    private void onEnableMapSound()
    {
        if ((bool)GameManage.instance)
        {
            GameManage.instance.OnSetActiveTopbarMap(toActive: false);
        }
        if ((bool)MapController.instance)
        {
            // The map source is unpaused only when it is not already playing.
            if (!MapController.instance.audioMap.isPlaying)
            {
                MapController.instance.audioMap.UnPause();
            }
        }
        else if ((bool)UpgradeManage.intance)
        {
            UpgradeManage.intance.OnPlayUpgradeBGSound();
        }
        else if (isPauseMusic && (bool)BackgroudMusic.Intance)
        {
            BackgroudMusic.Intance.PlayMusic();
        }
        TopBarMap.isUpdateTopBar = true;
        IAPItem.CheckShowIapAfter();
        // Destroy takes effect at the end of the frame, so the flag reset below still runs.
        UnityEngine.Object.Destroy(base.gameObject);
        GameSupport.GameSupportUI.playingEffectIAP = false;
    }

    /// <summary>
    /// Stores the amounts that OnCreateGemQuantity later passes to the reward prefab and shows them
    /// on the box labels.
    /// </summary>
    public void onSetText(int coins, int gems)
    {
        gem = gems;
        coin = coins;
        txtGemQuantity.text = string.Empty + gem;
        txtCoinQuantity.text = string.Empty + coin;
    }
}
