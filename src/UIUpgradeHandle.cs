/*
 * Scene-wide singleton for the upgrade screen that spawns UI prefabs under canvasParent. These are
 * a loading screen tied to an async scene load, a hidden shop created once at the end of the first
 * frame, and a no-internet notice. OnShowShop needs that shop to exist, so calling it before the
 * end of the first frame finds shopManager null.
 */
using GameSupport;
using UnityEngine;
using UnityEngine.SceneManagement;

public class UIUpgradeHandle : MonoBehaviour
{
    public static UIUpgradeHandle Instance
    {
        get;
        private set;
    }

    [SerializeField]
    private GameObject canvasParent;

    [SerializeField]
    private GameObject prefabLoading;

    [SerializeField]
    private GameObject prefabIAPScreen;

    [HideInInspector]
    public ShopManager shopManager;

    [SerializeField]
    public GameObject prefabNoInternet;
    public GameObject FxUpgradeItem;
    private void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
        }
        else
        {
            // A second copy destroys its whole GameObject, keeping the first Instance.
            Destroy(this.gameObject);
        }
    }

    private void Start()
    {
        StartCoroutine(OnInitData());
    }

    public void OnLoadSceneAsync(int sceneID)
    {
        IELoadScene(sceneID);
    }

    private void IELoadScene(int sceneID)
    {
        GameObject child = Instantiate(prefabLoading);
        // Setting parent keeps world position, so local position and scale are reset afterwards to
        // place it at the canvas center at unit size.
        child.transform.parent = canvasParent.transform;
        child.transform.localPosition = Vector3.zero;
        child.transform.localScale = Vector3.one;

        AsyncOperation async = SceneManager.LoadSceneAsync(sceneID);

        child.GetComponentInChildren<LoadingAnimation>().async = async;
    }

    private System.Collections.IEnumerator OnInitData()
    {
        yield return new WaitForEndOfFrame();
        OnInitShop();
    }
    private void OnInitShop()
    {
        GameObject child = Instantiate(prefabIAPScreen);
        shopManager = child.GetComponent<ShopManager>();
        child.transform.parent = canvasParent.transform;
        child.transform.localPosition = new Vector3(0, 0, 0);
        // The shop is created at zero scale and inactive; showing it is left to OnShowShop and the
        // shop's own activation.
        child.transform.localScale = new Vector3(0, 0, 0);
        child.SetActive(false);
    }
    public void OnShowShop(GameSupport.IAP_TAB tabIAP, System.Action callBack = null)
    {
        shopManager.gameObject.SetActive(true);
        shopManager.SetActiveLayout(tabIAP);
        shopManager.ActiveShop();

        shopManager.iapInfo.SetData();
        
    }
    public void OnShowNoInternet()
    {
        // Each call spawns a new notice, so repeated calls stack copies.
        GameObject obj = Instantiate(prefabNoInternet);
        obj.transform.parent = canvasParent.transform;
        obj.transform.localPosition = new Vector3(0, 0, 0);
        obj.transform.localScale = new Vector3(1, 1, 1);
    }
}
