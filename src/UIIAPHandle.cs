/*
 * Runs the purchase reward presentation. OnPlayEffect fades in the bottom overlay and, 0.8 s later
 * on unscaled time, spawns one of three effect prefabs depending on which amounts are zero. The
 * spawned effect calls onSetAlphaPlay and onSetAlphaCompleted to fade the overlays during its own
 * sequence. DesestroyEffect is the early exit: it clears the running flag, restores music, top bar
 * and camera, stops the pending spawn tween and destroys the first effect child.
 * OnPlayEffectGiftBox is a separate path that spawns a UIEffectHandle for a gift reward.
 */
using DG.Tweening;
using GameSupport;
using UnityEngine;
using UnityEngine.UI;
public class UIIAPHandle : MonoBehaviour {
    /// <summary>
    /// Set by the first Awake. A later instance neither replaces it nor destroys itself.
    /// </summary>
    public static UIIAPHandle Instance;
    [SerializeField] private GameObject prefabUIEffectHandle;
    [SerializeField] private Image overlayTop;
    [SerializeField] private Image overlayBottom;
    [SerializeField] private GameObject prefabEffectGem, prefabEffectCoin, prefabEffectCoinGem;
    [SerializeField] private GameObject parentEffect;

    private UIEffectGem uiEffectGem;
    private UIEffectCoinIAP uiEffectCoinIAP;
    private UIEffectCoinGem uiEFfectCoinGem;

    /// <summary>
    /// Holds only the delayed spawn started in OnPlayEffect.
    /// </summary>
    private Tween tween;
    private void Awake() {
        if (Instance == null) {
            Instance = this;
        }
    }

    private void Start() {
        overlayBottom.gameObject.SetActive(false);
    }

    private void OnDisable() {
        // Kill(true) completes the tween before killing it, so a pending delayed spawn fires its
        // callback instead of being dropped.
        tween.Kill(true);
    }

    public void OnPlayEffect(int coin, int gem) {
        GameSupportUI.playingEffectIAP = true;
        overlayBottom.gameObject.SetActive(true);
        // Alpha is reset to 0 so the fade to 0.8 over 1 s starts from transparent on every call.
        GameConstan.OnSetAlpha(overlayBottom, 0);
        overlayBottom.DOFade(0.8f, 1f).SetUpdate(true).OnComplete(() => {
        });
        tween = DOVirtual.DelayedCall(0.8f, () => {
            OnCreateEffectGem(coin, gem);
        }, true);
    }

    public void onSetAlphaPlay() {
        overlayBottom.DOFade(0, 0.5f).SetUpdate(true).OnComplete(() => {

        });
        overlayTop.DOFade(0, 0.5f).SetUpdate(true).OnComplete(() => {
        });
    }

    public void onSetAlphaCompleted() {
        // The top overlay fades back in 1 s after the call, and the bottom overlay is hidden only
        // once that fade completes.
        overlayTop.DOFade(0.8f, 0.5f).SetDelay(1).SetUpdate(true).OnComplete(() => {
            overlayBottom.gameObject.SetActive(false);
        });
    }

    private void OnCreateEffectGem(int coin, int gem = 0) {
        GameObject effectPrefab = null;
        // Choice by amounts: coin 0 and gem 50 uses the gem effect, coin 200 and gem 0 uses the
        // coin effect, and both nonzero uses the combined one. Both zero falls into the gem branch
        // with 0.
        if (coin == 0) {
            effectPrefab = Instantiate(prefabEffectGem, Vector3.one * 1, Quaternion.identity, parentEffect.transform);
            uiEffectGem = effectPrefab.GetComponent<UIEffectGem>();
            uiEffectGem.onSetText(gem);
        }
        else if (gem == 0) {
            effectPrefab = Instantiate(prefabEffectCoin, Vector3.one * 1, Quaternion.identity, parentEffect.transform);
            uiEffectCoinIAP = effectPrefab.GetComponent<UIEffectCoinIAP>();
            uiEffectCoinIAP.onSetText(coin);
        }
        else {
            effectPrefab = Instantiate(prefabEffectCoinGem, Vector3.one * 1, Quaternion.identity, parentEffect.transform);
            uiEFfectCoinGem = effectPrefab.GetComponent<UIEffectCoinGem>();
            uiEFfectCoinGem.onSetText(coin, gem);
        }
        // Reset after instantiation so the effect sits centred at unit scale inside parentEffect.
        effectPrefab.transform.localScale = Vector3.one;
        effectPrefab.transform.localPosition = Vector3.zero;
    }

    public void DesestroyEffect() {
        GameSupportUI.playingEffectIAP = false;
        if (MapController.instance) {
            TopBarMap.instance.updateCoinGem();
            if (!MapController.instance.audioMap.isPlaying) {
                MapController.instance.audioMap.UnPause();
            }
        }
        else if (UpgradeManage.intance) {
            UpgradeManage.intance.OnPlayUpgradeBGSound();
            TopBarMap.instance.updateCoinGem();
        }
        if (GameManage.instance) {
            GameManage.instance.OnSetActiveTopbarMap(false);
        }
        if (UICameraHandle.Instance) {
            UICameraHandle.Instance.OnSetSizeCamera(true);
        }
        // Completing the tween also triggers a spawn that has not yet fired.
        tween.Kill(true);
        if (parentEffect.transform.childCount > 0) {
            // Only the first child of parentEffect is destroyed.
            Destroy(parentEffect.transform.GetChild(0).gameObject);
        }
        overlayBottom.gameObject.SetActive(false);
        IAPItem.CheckShowIapAfter();
    }

    public void OnPlayEffectGiftBox(ModelReward modelReward) {
        GameObject effectPrefab = Instantiate(prefabUIEffectHandle, transform);
        UIEffectHandle effectHandle = effectPrefab.GetComponent<UIEffectHandle>();
        effectHandle.transform.localPosition = Vector3.zero;
        effectHandle.transform.localRotation = Quaternion.identity;
        effectHandle.transform.localScale = Vector3.one;
        effectHandle.gameObject.SetActive(true);
        // callBackClaim is assigned right after OnStartEffect, and invoking it destroys the
        // handle's object.
        effectHandle.OnStartEffect(modelReward, 7, null, true);
        effectHandle.callBackClaim = () => {
            Destroy(effectHandle.gameObject);
        };
    }
}
