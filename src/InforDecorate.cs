/*
 * Toggles a tooltip panel when its bar is clicked and hides it on any Fire1 press. The text
 * depends on the GameObject's name, and when a percent label is assigned it is replaced by a grade
 * message.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class InforDecorate : MonoBehaviour, IPointerClickHandler {

    [SerializeField]
    GameObject InfoCurrent, InfoOther1;
    [SerializeField]
    Text txtDescription;

    public Text txtPercent;


	void OnEnable () {
        InfoCurrent.SetActive(false);
        LocalizationText.GetLanguage();
	}
	
	void Start () {
	
	}

    public void OnPointerClick(PointerEventData eventData)
    {
        // Names are compared exactly; any other name leaves the description unchanged.
        if (gameObject.name == "BarWhisk")
        {
            
            txtDescription.text = string.Format(LocalizationText.GetText("ui_79"), GameSetting.PercentTotalWisk);
        }
        else if (gameObject.name == "BarCoin")
        {
            
            txtDescription.text = string.Format(LocalizationText.GetText("ui_80"), GameSetting.PercentTotalCoin);
        }

        InfoOther1.SetActive(false);
        if (InfoCurrent.activeInHierarchy)
        {
            InfoCurrent.SetActive(false);
        }
        else
        {
            InfoCurrent.SetActive(true);
        }

        if( txtPercent != null )
        {
            // Drops the last character, so 75% gives 75. Empty or non-numeric text makes Substring
            // or int.Parse throw.
            string percentText = txtPercent.text;
            int lenght = percentText.Length;
            string percent = percentText.Substring(0, lenght - 1);
            int grade = int.Parse(percent);

            txtDescription.text = string.Format(LocalizationText.GetText("ui_81"), grade);
        }
    }

    void Update()
    {
        if (Input.GetButtonDown("Fire1"))
        {
            if (InfoCurrent.activeSelf && InfoCurrent.activeInHierarchy)
            {
                InfoCurrent.SetActive(false);
            }

        }
    }

}
