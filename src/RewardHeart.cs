/*
 * Closes the heart reward popup and, if GameConstan.whenNoheart is set, shows the stored level
 * through BuyHeart and then clears the flag.
 */
using UnityEngine;

public class RewardHeart : MonoBehaviour
{
    void OnEnable()
    {

    }
    public void ClosedPopUp()
    {
        gameObject.SetActive(false);
        SoundManager.instance.SoundButtonClosed();
        if (GameConstan.whenNoheart)
        {
            BuyHeart.intance.showLevel(GameConstan.LevelUnlockWhenNoHeart);
            GameConstan.whenNoheart = false;
        }
    }
}
