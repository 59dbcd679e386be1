/*
 * On Start, adds NumCoin coins and NumGem gems and fills a localized message with a line break,
 * the gem count and the coin count. Claim shows a loading background and loads build scene 2.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using DG.Tweening;

public class UIRewardSushi : MonoBehaviour
{
    public static int NumCoin = 5000;
    public static int NumGem = 200;
    public GameObject loadingBg;
    [SerializeField]
    private Text txtContent;
    void Start()
    {
        GameConstan.AddCoin(NumCoin, true);
        GameConstan.AddGem(NumGem, true);
        txtContent.text = string.Format(LocalizationText.GetText("ui_194"), "\n", NumGem, NumCoin);
        // Best-fit sizing is off for JA and CN text and on for every other language.
        if(LocalizationText.GetLanguage() == "JA"||LocalizationText.GetLanguage() == "CN")
        {
            txtContent.resizeTextForBestFit = false;
        }
        else
        {
            txtContent.resizeTextForBestFit = true;
        }
    }
    public void ClickClaim()
    {
        loadingBg.SetActive(true);
        SceneManager.LoadScene(2);
    }
}
