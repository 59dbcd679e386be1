/*
 * Records consent to the terms in PlayerPrefs ("TermsAndPolicyAccepted": 0 until accepted, 1
 * after), hides its panel at start and opens an external page from either link button.
 */
using UnityEngine;

public class TermsAndPolicyController : MonoBehaviour
{
    public GameObject termsAndPolicyControllerPanel;
    private int ifTermsAndPolicyAccepted;
    // Start is called before the first frame update
    void Start()
    {
        // A missing key reads as 0, meaning not yet accepted.
        ifTermsAndPolicyAccepted = PlayerPrefs.GetInt("TermsAndPolicyAccepted",0);
        termsAndPolicyControllerPanel.SetActive(false);
        Debug.Log("权限");
    }

    public void TermOfServiceButton()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.zealot.streetfood");
    }
    public void PrivacyPolicyButton()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.zealot.streetfood");
    }
    public void AcceptTermAndPolicyButton()
    {
        PlayerPrefs.SetInt("TermsAndPolicyAccepted",1);
    }
}
