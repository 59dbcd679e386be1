/*
 * Marks one food slot of an order as done. SetDone pulses the image to 1.4 and then 0.5 without
 * regard to Time.timeScale, hides its children, and swaps in UIGamePlay's done sprite, which fills
 * in over 0.4 s. It then hides the slot's parent and destroys the children.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class MenuOrder : MonoBehaviour
{
    public Image[] listFood;
    /// <summary>
    /// `id` must be a valid index into listFood; if listFood is null, nothing happens.
    /// </summary>
    public void SetDone(int id)
    {
        if (listFood != null)
        {
            listFood[id].gameObject.transform.DOScale(new Vector3(1.4f, 1.4f, 1), 0.2f).SetUpdate(true).OnComplete(() =>
            {
                listFood[id].gameObject.transform.DOScale(new Vector3(.5f, .5f, 1), 0.1f).SetUpdate(true).OnComplete(() =>
                    {
                        for (int i = 0; i < listFood[id].transform.childCount; i++)
                        {
                            listFood[id].transform.GetChild(i).gameObject.SetActive(false);
                        }
                        listFood[id].gameObject.transform.localScale = Vector3.one;
                        // Switching to a filled image at zero fill makes the new sprite start
                        // invisible, so the tween reveals it horizontally from empty to full.
                        listFood[id].type = Image.Type.Filled;
                        listFood[id].fillAmount = 0;
                        listFood[id].fillMethod = Image.FillMethod.Horizontal;
                        listFood[id].sprite = UIGamePlay.instance.order_done;
                        listFood[id].SetNativeSize();
                        listFood[id].DOFillAmount(1, 0.4f).OnComplete(() =>
                        {
                            if (listFood[id])
                            {
                                listFood[id].transform.parent.gameObject.SetActive(false);
                            }
                            if (listFood[id].transform.childCount > 0)
                            {
                                foreach (Transform child in listFood[id].transform)
                                {
                                    Destroy(child.gameObject);
                                }
                            }
                        });
                    });
            });
        }
    }
}
