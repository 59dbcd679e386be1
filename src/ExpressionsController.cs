/*
 * Shows one of three expression sprites at random, pops it in, drifts it upward and destroys it
 * after three seconds.
 */
using UnityEngine;
using UnityEngine.UI;

public class ExpressionsController : MonoBehaviour
{
    public Image ExpressImage;
    public Sprite sprite1, sprite2, sprite3;
    public Text numberCoinText;
    public Image coinImage;
    private float moveUpto;


    public int expressions;

    private void Awake()
    {
        // The integer Random.Range excludes its upper bound, so this yields 1, 2 or 3, one per
        // sprite.
        int rand = Random.Range(1, 4);
        if (rand == 1)
        {
            ExpressImage.sprite = sprite1;
        }
        if (rand == 2)
        {
            ExpressImage.sprite = sprite2;
        }
        if (rand == 3)
        {
            ExpressImage.sprite = sprite3;
        }

    }
    void Start()
    {
        // setUseEstimatedTime lets the pop-in run even when Time.timeScale is 0.
        LeanTween.scale(gameObject, Vector3.one, 0.2f).setUseEstimatedTime(true).setEase(LeanTweenType.easeInBack).setOnComplete(() =>
        {
            moveUp();
        });
        moveUpto = gameObject.transform.localPosition.y - 100;
        numberCoinText.text = string.Empty;
        Destroy(gameObject, 3f);
    }
    void moveUp()
    {

        LeanTween.moveLocalY(gameObject, 500, 4f);
    }
    void disableExpressions()
    {
        ExpressImage.enabled = false;
    }

    /// <summary>
    /// Adds expressions to both coins and XP. When LevelCoin() is true it also writes the coin text
    /// and fill, for example 30/100 and 0.3.
    /// </summary>
    void CaculatorCoins()
    {
        if (GameSetting.LevelCoin())
        {
            GameSetting.Current_Coins += expressions;
            GameSetting.Current_XP += expressions;
            TopBar.instance.txtCoins.text = GameSetting.Current_Coins.ToString() + "/" + GameSetting.STAR1.ToString();
            TopBar.instance.imgCoin.fillAmount = (float)GameSetting.Current_Coins / (float)GameSetting.STAR1;
        }
        else
        {
            GameSetting.Current_XP += expressions;
            GameSetting.Current_Coins += expressions;
        }
    }
}
