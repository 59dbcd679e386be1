/*
 * Animates one ordered item flying to a target. Start chooses the Image sprite from
 * FoodManage2.instance by idFood, wraps the object in a new "Parent" at the same position and
 * raises its Canvas sort order to 4. It then tweens to _target in 0.25 s and destroys itself. It
 * needs FoodManage2 to have filled its arrays first and needs Image and Canvas components on the
 * same object.
 */
using UnityEngine;
using UnityEngine.UI;

public class MoveOrder3 : MonoBehaviour
{
    public Transform _target;
    public int idFood;
    // 12 : coffe & 11 : holes

    void OnEnable()
    {
    }

    void Start()
    {
        // Mapping: ids 1 to 5 use ListVanilla[idFood - 1], 6 to 10 use ListChocolate[idFood - 6],
        // 11 uses donutHole and 12 uses coffe1. For example, idFood 7 gives ListChocolate[1]. Ids
        // above 12 keep the current sprite.
        if (idFood < 6)
        {
            gameObject.GetComponent<Image>().sprite =
                FoodManage2.instance.ListVanilla[idFood - 1];
        }
        else if (idFood < 11)
        {
            gameObject.GetComponent<Image>().sprite =
                FoodManage2.instance.ListChocolate[idFood - 6];
        }
        else if (idFood == 11)
        {
            gameObject.GetComponent<Image>().sprite =
                FoodManage2.instance.donutHole;
        }
        else if (idFood == 12)
        {
            gameObject.GetComponent<Image>().sprite =
                FoodManage2.instance.coffe1;
        }

        // The wrapper takes the object's old place in the hierarchy. During a tutorial it is moved
        // to sibling index 0, so it draws before the other siblings.
        GameObject ne = new GameObject("Parent");
        ne.transform.SetParent(transform.parent);
        ne.transform.position = transform.position;
        transform.SetParent(ne.transform);
        gameObject.GetComponent<Canvas>().overrideSorting = true;
        gameObject.GetComponent<Canvas>().sortingOrder = 4;
        if (TutorialController.isTutorial)
        {
            ne.transform.SetSiblingIndex(0);
        }


        const float time = 0.25f;

        // The destination is 0.15 world units left of the target. Estimated time makes LeanTween
        // advance on real time rather than scaled time.
        LeanTween.move(gameObject, _target.transform.position + new Vector3(-0.15f, 0, 0), time).setUseEstimatedTime(true)
            .setOnComplete(delegate () { Destroy(gameObject); });
    }
}
