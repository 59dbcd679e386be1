/*
 * Each pointer press hides the two other info panels and toggles this one's panel. OnEnable hides
 * it, so the panel starts closed every time the object is enabled.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class GoaldInfo : MonoBehaviour, IPointerDownHandler
{
    [SerializeField] GameObject InfoCurrent;
    [SerializeField] GameObject InfoOther1;
    [SerializeField] GameObject InfoOther2;
    private void OnEnable()
    {
        InfoCurrent.SetActive(false);
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        InfoOther1.SetActive(false);
        InfoOther2.SetActive(false);
        if (InfoCurrent.activeInHierarchy)
        {
            InfoCurrent.SetActive(false);
        }
        else
        {
            InfoCurrent.SetActive(true);
        }
    }
}
