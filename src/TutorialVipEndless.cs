using UnityEngine;

/// <summary>
/// The overlay (Resources "Prefab/Tutorial/TutorialVipEndless") shown when a VIP customer arrives
/// in endless mode for the first time (PlayerController.CallTutorialVipEndless). While isTutorial
/// is set the cooking clocks stand still and no customer is sent in; closing it records
/// "TutorialVipEndless", removes the hands pointing at the customers and lets play go on.
/// </summary>
public class TutorialVipEndless : MonoBehaviour
{
    public static TutorialVipEndless intance;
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
        PlayerPrefs.SetInt("TutorialVipEndless", 1);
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
