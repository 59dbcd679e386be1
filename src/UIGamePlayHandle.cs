/*
 * Scene UI helper, reached through a static Instance, that spawns the loading screen, the shop and
 * the no-internet popup under their canvases. Awake keeps the first instance and destroys later
 * duplicates. Start waits for the end of the frame and builds the shop once, inactive and at zero
 * scale, so OnShowShop only activates and configures it. Calling OnShowShop before that first
 * frame ends would find shopManager still null.
 */
using GameSupport;
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

public class UIGamePlayHandle : MonoBehaviour {
    public static UIGamePlayHandle Instance {
        get; private set;
    }
    public GameObject canvasParent;
    public GameObject canvasIAPScreen;

    [Header("Prefab")]
    public GameObject prefabLoading;
    public GameObject prefabIAPScreen;
    public GameObject prefabNoInternet;
    public GameObject PopupConfirmIAP;
    [HideInInspector]
    public ShopManager shopManager;
    public GameObject Combo;

    private void Awake() {
        if (Instance == null) {
            Instance = this;
        }
        else {
            Destroy(this.gameObject);
        }
    }

    private void Start() {
        StartCoroutine(OnInitData());
    }

    public void OnLoadSceneAsync(int sceneID) {
        IELoadScene(sceneID);
    }

    /// <summary>
    /// Passes the AsyncOperation to the spawned LoadingAnimation so it can follow load progress.
    /// Clearing the local afterward only drops this method's reference.
    /// </summary>
    private void IELoadScene(int sceneID) {
        GameObject loadingPrefab = Instantiate(prefabLoading);
        loadingPrefab.transform.parent = canvasParent.transform;
        loadingPrefab.transform.localPosition = Vector3.zero;
        loadingPrefab.transform.localScale = Vector3.one;
        AsyncOperation async = SceneManager.LoadSceneAsync(sceneID);
        loadingPrefab.GetComponentInChildren<LoadingAnimation>().async = async;
        async = null;
    }

    private IEnumerator OnInitData() {
        // Waiting one frame lets other objects finish their own setup before the shop is built.
        yield return new WaitForEndOfFrame();
        OnInitShop();
    }

    private void OnInitShop() {
        GameObject shopPrefab = Instantiate(prefabIAPScreen);
        shopManager = shopPrefab.GetComponent<ShopManager>();
        shopPrefab.transform.parent = canvasIAPScreen.transform;
        shopPrefab.transform.localPosition = new Vector3(0, 0, 0);
        // Left inactive at zero scale. OnShowShop activates it, and ActiveShop handles its
        // display.
        shopPrefab.transform.localScale = new Vector3(0, 0, 0);
        shopPrefab.SetActive(false);
    }

    public void OnShowShop(IAP_TAB tabIAP, Action callBack = null) {
        shopManager.gameObject.SetActive(true);
        // The tab is chosen before ActiveShop and the IAP info refresh run.
        shopManager.SetActiveLayout(tabIAP);
        shopManager.ActiveShop();
        shopManager.iapInfo.SetData();
    }

    #region NO_INTERNET
    /// <summary>
    /// Spawns a new popup at the canvas origin at full scale on every call.
    /// </summary>
    public void OnShowNoInternet() {
        GameObject noInternetPopupPrefab = Instantiate(prefabNoInternet);
        noInternetPopupPrefab.transform.parent = canvasParent.transform;
        noInternetPopupPrefab.transform.localPosition = new Vector3(0, 0, 0);
        noInternetPopupPrefab.transform.localScale = new Vector3(1, 1, 1);
    }
    #endregion    
}
