/*
 * Handles taps on the tutorial hand pointer. At tutorial step 5, if the fourth coin is shown, it
 * collects that coin at the tapped world point and ends the day-one tutorial; other steps do
 * nothing.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class HandPointer : MonoBehaviour, IPointerDownHandler
{

    void Start()
    {

    }

    public void OnPointerDown(PointerEventData eventData)
    {
        switch (TutorialController.CurrentStep)
        {
            case 5:
                GameObject coin = GameManage.instance.coins[3].gameObject;

                if(coin.activeSelf)
                {
                    Vector3 pos = Camera.main.ScreenToWorldPoint(Input.mousePosition);

                    coin.GetComponent<CoinsEffect>().ClickCoin(pos);

					TutorialController.instance.FinishTutorialDay1();
                }

                break;
            case 7:
                break;
        }
    }
}
