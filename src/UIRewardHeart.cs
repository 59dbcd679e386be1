/*
 * Grants one heart when shown: the panel scales up, then adds the heart and spawns a floating "+1"
 * reward effect, and OK scales it back to zero and hides it. A pending no-heart level is passed to
 * BuyHeart once, and then the flag is cleared.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIRewardHeart : MonoBehaviour
{
    public GameObject prefabRewardHeart;
    public Button btnOK;
    public Transform parentEffect;
    private void OnEnable() {
        SoundManager.instance.SoundButtonClick();
        LeanTween.scale(gameObject, Vector3.one, 0.2f).setUseEstimatedTime(true).setEase(LeanTweenType.easeOutBack).setOnComplete(() =>{
            // This runs in the tween callback, so the heart is added 0.2 seconds after enabling
            // rather than at once.
            GameConstan.AddHeart(1);
            OnPlayRewardEffect(1);
        });
        if(GameConstan.whenNoheart)
        {
            BuyHeart.intance.showLevel(GameConstan.LevelUnlockWhenNoHeart);
            GameConstan.whenNoheart = false;
        }
    }

    private void Start() {
        onSettingButtons();
    }

    void onSettingButtons(){
        btnOK.onClick.AddListener(onClickCloseButton);
    }

    void onClickCloseButton()
    {
        LeanTween.scale(gameObject, Vector3.zero, 0.2f).setUseEstimatedTime(true).setEase(LeanTweenType.easeInBack).setOnComplete(() =>
        {
            gameObject.SetActive(false);
        });
    }
    private void OnPlayRewardEffect(int coin, int gem = 0)
    {
        UIRewardIAP uiEffectCoinGem;
        GameObject obj = null;
        obj = Instantiate(prefabRewardHeart, Vector3.one, Quaternion.identity, parentEffect);
        uiEffectCoinGem = obj.GetComponent<UIRewardIAP>();
        obj.transform.localPosition = Vector3.zero;
        obj.transform.localScale = Vector3.one;
        // Must be set before the effect's Start runs its move, which reads yPosition; Start runs
        // only after this method returns.
        uiEffectCoinGem.yPosition = 100f;
        uiEffectCoinGem.onSetData(coin, gem);
    }
}
