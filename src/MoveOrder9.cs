/*
 * Flies an order icon to a point just left of _target in 0.25 seconds and then destroys it. When
 * idFood is 7, the icon first takes the current beer sprite.
 */
using UnityEngine;
using UnityEngine.UI;

public class MoveOrder9 : MonoBehaviour {
    public Transform _target;
    public int idFood;
    void OnEnable()
    {
        
    }
    // Use this for initialization
    void Start ()
    {
        if (idFood == 7)
        {
            gameObject.GetComponent<Image>().sprite = FoodManager9.instance.beer;
        }

        GameObject tmp = new GameObject("Parent");
        tmp.transform.SetParent(gameObject.transform.parent);
        tmp.transform.position = gameObject.transform.position;
        gameObject.transform.SetParent(tmp.transform);

        // Needs a Canvas component on the icon; overriding sorting with order 4 draws the icon
        // above its siblings while it moves.
        gameObject.GetComponent<Canvas>().overrideSorting = true;
        gameObject.GetComponent<Canvas>().sortingOrder = 4;
        var spriteSize = 0.25f;

        // Estimated time keeps the tween running even while Time.timeScale is 0.
        LeanTween.move(gameObject, _target.transform.position + new Vector3(-0.15f, 0, 0), spriteSize).setUseEstimatedTime(true).setOnComplete(() =>
        {
            Destroy(gameObject);
        });
    }
	
}
