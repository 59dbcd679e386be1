using UnityEngine;

/// <summary>
/// The overlay (Resources "Prefab/Tutorial/TutorialNoel") shown when a Santa (Noel) customer
/// arrives for the first time (PlayerController.CallTutorialNoel). While isTutorial is set the
/// cooking clocks stand still and no customer is sent in; closing it records "TutorialNoel",
/// removes the hands pointing at the customers and lets play go on.
/// </summary>
public class TutorialNoel : MonoBehaviour
{
    public static TutorialNoel intance;
    public static bool isTutorial;

    private void Awake()
    {
        intance = this;
        isTutorial = true;
    }

    /// <summary>
    /// Called by the overlay's button.
    /// </summary>
    public void FinishTutorial()
    {
        PlayerPrefs.SetInt("TutorialNoel", 1);
        isTutorial = false;
        GameObject hand = GameObject.Find("handNoel");
        while (hand != null)
        {
            hand.name = "handNoelDone";
            Destroy(hand);
            hand = GameObject.Find("handNoel");
        }
        Destroy(gameObject);
    }

    private void OnDestroy()
    {
        if (intance == this)
        {
            isTutorial = false;
            intance = null;
        }
    }
}
