/*
 * Handles a coin tied to the order slot at index id. A tap or the one-second timer spawns a star
 * effect that flies to the top bar, credits the bonus and frees the slot. Both of those paths also
 * ask GameManage for a new customer; ClickCoin collects without doing that. The timer does nothing
 * while a win, lose or time-purchase screen is up, so the coin then waits for a tap. The payout is
 * skipped while buy panels are showing.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Spine.Unity;

public class CoinsEffect : MonoBehaviour, IPointerDownHandler
{
    public int id;
    public int bonus;
    public GameObject StarEffect;
    public GameObject Topbar;
    public GameObject spawnpoint;
    public SkeletonGraphic spineCoin;
    private AudioSource audio;

    protected GameManage _manage;
    private Vector3 _newpos;

    /// <summary>
    /// Finds the object tagged GameController on first use and caches its GameManage; this throws
    /// if no such object exists.
    /// </summary>
    protected GameManage Manage
    {
        get
        {
            if (_manage == null)
            {
                _manage = GameObject.FindGameObjectWithTag("GameController").GetComponent<GameManage>();
            }
            return _manage;
        }
    }
    void OnEnable()
    {
        // Starts the automatic collect outside the tutorial, or from tutorial step 6 on; in
        // earlier steps the coin waits for a tap.
        if (!TutorialController.isTutorial || (TutorialController.isTutorial && TutorialController.CurrentStep >= 6))
        {
            Invoke("DestroyCoins", 1.0f);
        }

        _newpos = transform.localPosition;
        // Reapplies the sound volume and replays the coin animation each time the coin is enabled,
        // so a reused coin starts fresh.
        audio = GetComponentInChildren<AudioSource>();
        audio.volume = SettingSoundMusic.volumSound;
        spineCoin.startingAnimation = "coin";
        spineCoin.Initialize(true);
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        // The effect's final position is then set to the coin's own position, which overrides this
        // point.
        Vector3 worldPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        GameObject effect = Instantiate(StarEffect, new Vector3(worldPos.x, worldPos.y, 0), Quaternion.identity);
        effect.transform.SetParent(Manage.transform);
        effect.transform.position = transform.position;
        effect.transform.localScale = Vector3.one;
        effect.transform.GetChild(0).GetComponent<StarEffect>()._target = Topbar;
        gameObject.SetActive(false);
        Manage.ListOrders[id].GetComponent<ListOrder>().checkCus = false;
        SoundManager.instance.Sound_cash();
        // Drops the pending automatic DestroyCoins, so the same coin is not paid twice.
        CancelInvoke();
        AddCoinTopbar();
        GameManage.instance.isAddCustomer = false;
        GameManage.instance.AddCustomer();
    }


    public void ClickCoin(Vector3 vec)
    {
        GameObject effect = Instantiate(StarEffect, new Vector3(vec.x, vec.y, 0), Quaternion.identity);
        effect.transform.SetParent(Manage.transform);
        effect.transform.position = transform.position;
        effect.transform.localScale = Vector3.one;
        effect.transform.GetChild(0).GetComponent<StarEffect>()._target = Topbar;
        gameObject.SetActive(false);
        Manage.ListOrders[id].GetComponent<ListOrder>().checkCus = false;
        SoundManager.instance.Sound_cash();
        CancelInvoke();
        AddCoinTopbar();
    }

    public void DestroyCoins()
    {
        if (GameLost.intance != null || GameWin.intance != null || GameManage.instance._CusBuyTime.active)
        {
            return;
        }
        GameObject effect = (GameObject)Instantiate(StarEffect);
        effect.transform.SetParent(Manage.transform);
        effect.transform.position = transform.position;
        effect.transform.localScale = Vector3.one;
        effect.transform.GetChild(0).GetComponent<StarEffect>()._target = Topbar;
        AddCoinTopbar();
        gameObject.SetActive(false);
        Manage.ListOrders[id].GetComponent<ListOrder>().checkCus = false;
        CancelInvoke();
        GameManage.instance.isAddCustomer = false;
        GameManage.instance.AddCustomer();
    }

    /// <summary>
    /// Spawns a "+bonus" label where the coin was and adds the bonus to the tip total and the
    /// coins. Example: bonus 5 shows "+5" and adds 5 to both. XP always moves, but the coin
    /// progress bar is updated only when LevelCoin() is true.
    /// </summary>
    private void AddCoinTopbar()
    {
        if (Manage._CusBuy.active || Manage._CusBuyTime.active)
        {
            return;
        }
        GameObject needBuyObj1 = GameObject.Find("Canvas/NeedBuyTime1");
        if (needBuyObj1)
        {
            return;
        }
        GameObject needBuyObj = GameObject.Find("Canvas/NeedBuyCus1");
        if (needBuyObj)
        {
            return;
        }

        GameObject T = Instantiate(UIGamePlay.instance.coin_bonus, Vector3.one, Quaternion.identity);
        T.transform.parent = transform.parent;
        T.transform.localScale = Vector3.one;
        T.transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y, transform.localPosition.z);
        T.GetComponent<BonusController>().textCoin.text = "+" + bonus;
        T.SetActive(true);
        GameSetting.numTip += bonus;
        if (GameSetting.LevelCoin())
        {
            GameSetting.Current_Coins += bonus;
            TopBar.instance.updateProgressCoin();
            TopBar.instance.updateProcessXP(bonus);
        }
        else
        {
            GameSetting.Current_Coins += bonus;
            TopBar.instance.updateProcessXP(bonus);
        }

    }
}
