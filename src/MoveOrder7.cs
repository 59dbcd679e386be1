/*
 * Flies an order item to _target over a quarter second and then destroys it. OnEnable picks the
 * item's sprite from FoodManager7.intance, and Start wraps the item in a new parent before
 * tweening.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class MoveOrder7 : MonoBehaviour
{
    public Transform _target;
    public int idFood;

    private void OnEnable()
    {
        // Ids 8, 9 and 10 take the donut, full soda and soup sprites; any other id keeps its
        // current sprite.
        if (idFood == 8)
        {
            gameObject.GetComponent<Image>().sprite = FoodManager7.intance.donut;
        }
        else if (idFood == 9)
        {
            gameObject.GetComponent<Image>().sprite = FoodManager7.intance.soda1;
        }
        else if (idFood == 10)
        {
            gameObject.GetComponent<Image>().sprite = FoodManager7.intance.soup;
        }
    }

    // Use this for initialization
    private void Start()
    {
        var Parent = new GameObject("Parent");
        Parent.transform.SetParent(transform.parent);
        Parent.transform.position = transform.position;
        transform.SetParent(Parent.transform);
        // Needs a Canvas on this object; sorting order 4 lifts it above lower-ordered UI while it
        // moves.
        gameObject.GetComponent<Canvas>().overrideSorting = true;
        gameObject.GetComponent<Canvas>().sortingOrder = 4;
        if (TutorialController.isTutorial)
            Parent.transform.SetSiblingIndex(0);
        var t = 0.25f;
        // Estimated time makes LeanTween use unscaled time, so the move runs even when
        // Time.timeScale is 0.
        LeanTween.move(gameObject, _target.transform.position + new Vector3(-0.15f, 0, 0), t).setUseEstimatedTime(true)
            .setOnComplete(() =>
            {
                Destroy(gameObject);
            });
    }

    private void onComplete()
    {
        Destroy(gameObject);
    }
}
