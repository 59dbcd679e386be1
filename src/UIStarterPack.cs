/*
 * Runs the starter pack reward sequence. OnPlayEffect fades a bottom overlay in and then spawns a
 * coin/gem effect under parentEffect. DesestroyEffect later refreshes the map or upgrade screen,
 * resumes audio, removes the effect and starts the closing fade that ends by closing the starter
 * pack. Instance holds the first component that wakes and is not replaced by later ones.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using GameSupport;

public class UIStarterPack : MonoBehaviour {
    public static UIStarterPack Instance;
    
    [SerializeField]
    private Image overlayTop;
    
    [SerializeField]
    private Image overlayBottom;
    
    [SerializeField]
    private GameObject prefabEffectGem;
    
    
    [SerializeField]
    private GameObject parentEffect;
    
    private UIEffectCoinGem uiEffectCoinGem;

    private void Awake() {
        if(Instance == null) {
            Instance = this;
        }
    }

    private void Start() {
        overlayBottom.gameObject.SetActive(false);	
    }

    public void OnPlayEffect(int coin, int gem) {
        overlayBottom.gameObject.SetActive(true);
        // Alpha starts at zero so the one-second fade to 0.8 always begins from transparent.
        GameConstan.OnSetAlpha(overlayBottom, 0);
        overlayBottom.DOFade(0.8f, 1).SetUpdate(true).OnComplete(() => {
            OnCreateEffectGem(coin, gem);		
        });
    }

    public void onSetAlphaPlay() {	
        overlayBottom.DOFade(0, 0.5f).SetUpdate(true).OnComplete(() => {
        });
        overlayTop.DOFade(0, 0.5f).SetUpdate(true).OnComplete(() => {
        });
    }

    public void onSetAlphaCompleted() {
       
        // Waits one second, fades the top overlay to 0.8 over half a second, then hides it and
        // asks the controller to close the pack.
        overlayTop.DOFade(0.8f, 0.5f).SetDelay(1.0f).SetUpdate(true).OnComplete(()=> {
            overlayTop.gameObject.SetActive(false);
            StarterPackControler.intance.closeStarterPack();
        });
    }

    private void OnCreateEffectGem(int coin, int gem = 0) {
        GameObject obj = null;
        obj = Instantiate(prefabEffectGem, Vector3.one, Quaternion.identity, parentEffect.transform);
        uiEffectCoinGem = obj.GetComponent<UIEffectCoinGem>();
        obj.transform.localScale = Vector3.one;
        obj.transform.localPosition = Vector3.zero;
        uiEffectCoinGem.onSetText(coin, gem);
    }

    public void DesestroyEffect(){
        if (MapController.instance) {
            TopBarMap.instance.updateCoinGem();
           
            if(!MapController.instance.audioMap.isPlaying)
            {
                MapController.instance.audioMap.UnPause();
            }
            
        }
        else if(UpgradeManage.intance)
        {
            UpgradeManage.intance.OnPlayUpgradeBGSound();
        }
        if (GameManage.instance) {
            GameManage.instance.OnSetActiveTopbarMap(false);
        }

        // Goes through the static Instance, which may be a different object than this one.
        if(Instance)
        {
            Instance.onSetAlphaCompleted();
        }
        if (UICameraHandle.Instance)
        {
            UICameraHandle.Instance.OnSetSizeCamera(false);
        }
        // Destroys only child index 0; with one effect spawned by OnCreateEffectGem, that child is
        // the effect.
        Destroy(parentEffect.transform.GetChild(0).gameObject);
        overlayBottom.gameObject.SetActive(false);
    }
}
