/*
 * "What's new" popup that fills label, content and version text from PlayerPrefs, records that the
 * current version's notice was shown, and pops in with the shared scale tween. Close shrinks and
 * hides it, then asks MapController to check its what-new state. Update hides it whenever the
 * bonus tutorial object is active.
 */
using DG.Tweening;
using GameSupport;
using UnityEngine;
using UnityEngine.UI;

public class UIWhatNews : MonoBehaviour
{
    public GameObject panelObject;
    public Text txtLabel;
    public Text txtContent;
    public Text txtVersion;
    public Image imgBlack;
    public Button btnUpdate;
    public Button btnClose;

    private void OnEnable()
    {
        transform.localScale = Vector3.one;
        // Root scale is reset here because closing shrinks the root, not the panel.
        panelObject.transform.localScale = Vector3.zero;
        imgBlack.gameObject.SetActive(true);
        panelObject.transform.DOScale(GameSupportUI.startScale, GameSupportUI.timeStart).SetEase(Ease.OutBack).SetUpdate(true).OnComplete(() =>
        {
            panelObject.transform.DOScale(GameSupportUI.realScale, GameSupportUI.timeStart2).SetUpdate(true);
        });
    }
    void Start()
    {
        btnClose.onClick.AddListener(OnClickBtnClose);
        btnUpdate.onClick.AddListener(OnClickBtnSubscribe);
        string version = PlayerPrefs.GetString("Version");
        // The key is per version: for example, Version "1.2" writes click_what_new1.2 = 1, so a
        // later version starts unmarked.
        PlayerPrefs.SetInt("click_what_new" + version, 1);
        OnInitData();

    }
    void Update()
    {
        // Checked every frame, so the popup disappears as soon as the tutorial is active, without
        // the close tween or sound.
        if (TutorialBonus.intance != null && TutorialBonus.intance.gameObject.active)
        {
            this.gameObject.SetActive(false);
        }
    }
    void OnClickBtnSubscribe()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.kitchengame");
        PlayerPrefs.SetInt("click_what_new", 1);
        PlayerPrefs.Save();
    }


    private void OnInitData()
    {
        // Each field is replaced only when a stored value exists; otherwise the text set in the
        // scene stays.
        if(!string.IsNullOrEmpty(PlayerPrefs.GetString("LableWhatNew")))
        {
            txtLabel.text = PlayerPrefs.GetString("LableWhatNew");
        }
        if (!string.IsNullOrEmpty(PlayerPrefs.GetString("WhatNewText")))
        {
            txtContent.text = PlayerPrefs.GetString("WhatNewText");
        }
        if (!string.IsNullOrEmpty(PlayerPrefs.GetString("Version")))
        {
            txtVersion.text = "Version: " + PlayerPrefs.GetString("Version");
        }


    }
    void OnClickBtnClose()
    {
        string version = PlayerPrefs.GetString("Version");
        int status = PlayerPrefs.GetInt("click_what_new" + version);
        PlayerPrefs.SetInt("click_what_new" + version, status);
        imgBlack.gameObject.SetActive(false);
        transform.DOScale(GameSupport.GameSupportUI.endScale, GameSupport.GameSupportUI.timeClose).SetUpdate(true)
           .OnComplete(() =>
           {
               this.gameObject.SetActive(false);
           });
        SoundManager.instance.SoundButtonClosed();

        if (MapController.instance)
        {
            MapController.instance.CheckWhatNew();
        }
    }
    
}
