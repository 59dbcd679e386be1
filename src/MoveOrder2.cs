/*
 * Animates an ordered food item toward _target. At Start it picks a sprite from FoodManage1 by
 * idFood, wraps itself in a new parent and raises its canvas sorting. It then tweens to the target
 * and destroys itself.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class MoveOrder2 : MonoBehaviour
{
    public Transform _target;
    public int idFood;

    private void OnEnable()
    {
    }

    void Start()
    {
        #region Dieu chinh hinh anh
        // Ids 3 to 9 map to taco indices 1, 3, 6, 5, 4, 7 and 8, so idFood 5 shows tacoFood[6].
        // Unlisted ids keep the current sprite.
        if (idFood == 1)
            GetComponent<Image>().sprite = FoodManage1.instance.burrito1;
        else if (idFood == 2)
            GetComponent<Image>().sprite = FoodManage1.instance.burrito2;
        else if (idFood == 3)
            GetComponent<Image>().sprite = FoodManage1.instance.CheckIdTaco(1);
        else if (idFood == 4)
            GetComponent<Image>().sprite = FoodManage1.instance.CheckIdTaco(3);
        else if (idFood == 5)
            GetComponent<Image>().sprite = FoodManage1.instance.CheckIdTaco(6);
        else if (idFood == 6)
            GetComponent<Image>().sprite = FoodManage1.instance.CheckIdTaco(5);
        else if (idFood == 7)
            GetComponent<Image>().sprite = FoodManage1.instance.CheckIdTaco(4);
        else if (idFood == 8)
            GetComponent<Image>().sprite = FoodManage1.instance.CheckIdTaco(7);
        else if (idFood == 9)
            GetComponent<Image>().sprite = FoodManage1.instance.CheckIdTaco(8);
        else if (idFood == 12)
            GetComponent<Image>().sprite = FoodManage1.instance.imgSoda1;
        else if (idFood == 13)
            GetComponent<Image>().sprite = FoodManage1.instance.imgGuacamol;
        #endregion

        // The wrapper takes the item's old parent and world position, and the item then moves
        // under it.
        GameObject parent = new GameObject("Parent");
        parent.transform.SetParent(transform.parent);
        parent.transform.position = transform.position;
        transform.SetParent(parent.transform);

        GetComponent<Canvas>().overrideSorting = true;
        GetComponent<Canvas>().sortingOrder = 4;

        // During a tutorial the wrapper becomes the first sibling, so it draws beneath its later
        // siblings.
        if (TutorialController.isTutorial)
        {
            parent.transform.SetSiblingIndex(0);
        }

        float seconds = .25f;
        // The tween takes 0.25 seconds on real time and ends 0.15 units left of the target.
        LeanTween.move(gameObject, _target.transform.position + new Vector3(-0.15f, 0, 0), seconds).setUseEstimatedTime(true).setOnComplete(() =>
        {
            Destroy(gameObject);

        });
    }

    void onComplete()
    {
        Destroy(gameObject);
    }
}
