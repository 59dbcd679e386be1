using UnityEngine;

/// <summary>
/// The overlay shown when a special customer arrives for the first time (TutorialNoel,
/// TutorialVipEndless). While isTutorial is set the cooking clocks stand still and no customer is
/// sent in; closing it records DoneKey, removes the hands pointing at the customers and lets play
/// go on. TSelf gives each tutorial its own intance and isTutorial.
/// </summary>
public abstract class TutorialCustomerPopup<TSelf> : MonoBehaviour where TSelf : TutorialCustomerPopup<TSelf>
{
    public static TSelf intance;
    public static bool isTutorial;

    /// <summary>
    /// The PlayerPrefs key that marks the tutorial as seen.
    /// </summary>
    protected abstract string DoneKey { get; }

    private void Awake()
    {
        intance = (TSelf)this;
        isTutorial = true;
    }

    /// <summary>
    /// Called by the overlay's button.
    /// </summary>
    public void FinishTutorial()
    {
        PlayerPrefs.SetInt(DoneKey, 1);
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
