/*
 * Controls one tea cup's brewing. OnEnable starts the brewing sound, picks the Spine animation and
 * speed from the tea machine upgrade, hides the finished-tea image and lights an indicator.
 * DoneCookTea or DoneCookTeaFirst then reveal the tea, give the cup's drag handler id 35, set the
 * cup sprite for the tea upgrade level and turn the brewing object and indicator off. The two
 * differ only in that DoneCookTea also plays the done sound.
 */
using UnityEngine;
using UnityEngine.UI;

public class CookTea : MonoBehaviour
{
    [SerializeField] private Image imageTea;
    [SerializeField] private Image imageCup;
    [SerializeField] private DragOderFood4 dragOrder;
    [SerializeField] private Spine.Unity.SkeletonAnimation skeleton;
    [SerializeField] GameObject teaLed;
    public float timeAnim;
    public AudioSource audio;
    int numberfix;
    private void OnEnable()
    {
        audio.volume = SettingSoundMusic.volumSound;
        audio.Play();
        // Higher machine levels play slower (0.9, 0.8, 0.7), and fast cooking doubles that rate
        // and halves timeAnim. For example, level 2 with fast cooking gives timeScale 1.6 and
        // timeAnim TimeTea / 2. Levels outside 1 to 3 keep the previous name, rate and timeAnim.
        switch (GameSetting.TeaMachineUp)
        {
            case 1:
                skeleton.AnimationName = "tea1";
                skeleton.timeScale = 0.9f;
                timeAnim = GameSetting.TimeTea;
                if (GameConstan.fastCooking)
                {
                    timeAnim = GameSetting.TimeTea / 2f;
                    skeleton.timeScale = 1.8f;
                }
                break;
            case 2:
                skeleton.timeScale = 0.8f;
                timeAnim = GameSetting.TimeTea;
                if (GameConstan.fastCooking)
                {
                    timeAnim = GameSetting.TimeTea / 2f;
                    skeleton.timeScale = 1.6f;
                }
                skeleton.AnimationName = "tea2";
                break;
            case 3:
                skeleton.timeScale = 0.7f;
                timeAnim = GameSetting.TimeTea;
                if (GameConstan.fastCooking)
                {
                    timeAnim = GameSetting.TimeTea / 2f;
                    skeleton.timeScale = 1.4f;
                }
                skeleton.AnimationName = "tea3";
                break;
        }
        // The tea image stays hidden while brewing and is re-enabled by both Done methods.
        imageTea.enabled = false;
        teaLed.SetActive(true);
    }
    public void DoneCookTea()
    {
        imageTea.enabled = true;
        dragOrder.idFood = 35;
        skeleton.AnimationName = string.Empty;
        imageCup.sprite = FoodManage4.instance.GetSPriteAtlas("tea", GameSetting.TeaUp);
        // Deactivating this object does not stop the method, so the indicator and sound calls
        // after it still run.
        gameObject.SetActive(false);
        teaLed.SetActive(false);
        SoundManager.instance.Sound_dinkDone();
    }
    public void DoneCookTeaFirst()
    {
        imageTea.enabled = true;
        dragOrder.idFood = 35;
        skeleton.AnimationName = string.Empty;
        imageCup.sprite = FoodManage4.instance.GetSPriteAtlas("tea", GameSetting.TeaUp);
        gameObject.SetActive(false);
        teaLed.SetActive(false);
    }
}
