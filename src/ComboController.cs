/*
 * Plays a combo popup for numberCombo 3, 4 or 5, each with its own coin reward, Spine animation
 * and sound. numberCombo must be set before Start. After 2.5 seconds the coins are paid, unless
 * the game has ended or a buy panel is open, and the popup destroys itself.
 */
using Spine.Unity;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ComboController : MonoBehaviour
{
    public Text textCoin;
    public Text textCombo;
    public int numberCombo;
    public int numberCoins;
    public GameObject conbo;
    [SerializeField]
    private SkeletonAnimation animCombo;
    [SerializeField]
    private AudioClip comboX3, comboX4, comboX5;
    [SerializeField]
    private AudioSource audio;
    private string combo3 = "idle3";
    private string combo4 = "idle4";
    private string combo5 = "idle5";
    void Start()
    {
       
        // The label shows the combo count, not the coins.
        textCombo.text = "+" + numberCombo;
        // Any other count leaves numberCoins, the animation and the clip as they were.
        if (numberCombo == 3)
        {
            numberCoins = GameSetting.rewardCombo3;
            animCombo.state.SetAnimation(0, combo3, false);
            audio.clip = comboX3;
        }
        else
        if (numberCombo == 4)
        {
            numberCoins = GameSetting.rewardCombo4;
            animCombo.state.SetAnimation(0, combo4, false);
            audio.clip = comboX4;
        }
        else
        if (numberCombo == 5)
        {
            numberCoins = GameSetting.rewardCombo5;
            animCombo.state.SetAnimation(0, combo5, false);
            audio.clip = comboX5;
        }
        if (conbo)
        {
            // Grows to 1.3 in a quarter second and holds for two seconds; after the first step,
            // the coin text rises to local y 400.
            LeanTween.scale(conbo, new Vector3(1.3f, 1.3f, 1f), 0.25f).setOnComplete(() => {
                LeanTween.scale(conbo, new Vector3(1.3f, 1.3f, 1f), 2f).setOnComplete(() => {
                    LeanTween.scale(conbo, Vector3.zero, 5f);
                });
                LeanTween.moveLocalY(textCoin.gameObject, 400, 0.5f).setEase(LeanTweenType.easeOutBack);
            });
        }
      
        StartCoroutine(DestroyObject());
        audio.volume = SettingSoundMusic.volumSound;
        audio.Play();
    }

    IEnumerator DestroyObject()
    {
        yield return new WaitForSeconds(2.5f);
        // Pays only when no lose or win screen exists, neither buy panel is active, and
        // Canvas/NeedBuyTime1 is absent.
        if (GameLost.intance == null && GameWin.intance == null && !GameManage.instance._CusBuyTime.active && !GameManage.instance._CusBuy.active)
        {
            GameObject needBuyObj = GameObject.Find("Canvas/NeedBuyTime1");
            if (needBuyObj == null)
            {
                GameSetting.Current_Coins += numberCoins;
                GameSetting.numCombo += numberCoins;
                TopBar.instance.updateProgressCoin();
            }

        }
        Destroy(gameObject);
    }
}
