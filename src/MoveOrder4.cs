using UnityEngine;

/// <summary>
/// A served sushi dish that DragOderFood4 spawns at the tap point: it flies to _target (the
/// customer's order slot it fulfils) and destroys itself on arrival, as the other MoveOrder classes
/// do.
/// </summary>
public class MoveOrder4 : MonoBehaviour
{
    public Transform _target;

    private void Start()
    {
        // A wrapper parent at the item's position keeps its place among the siblings while it
        // moves; in a tutorial it goes first so the overlay draws above it.
        GameObject parent = new GameObject("Parent");
        parent.transform.SetParent(transform.parent);
        parent.transform.position = transform.position;
        transform.SetParent(parent.transform);

        Canvas canvas = GetComponent<Canvas>();
        if (canvas)
        {
            canvas.overrideSorting = true;
            canvas.sortingOrder = 4;
        }
        if (GameSetting.isTutorial())
        {
            parent.transform.SetSiblingIndex(0);
        }

        // 0.25 s on estimated time, so it also runs while timeScale is 0; it lands just left of
        // the target.
        LeanTween.move(gameObject, _target.transform.position + new Vector3(-0.15f, 0, 0), 0.25f).setUseEstimatedTime(true).setOnComplete(() =>
        {
            Destroy(gameObject);
        });
    }
}
