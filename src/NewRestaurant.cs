/*
 * Hides this object at start if ClickButton has already stored its PlayerPrefs key, or if the
 * saved "Levels" value is at least 221, the same number appended to the key.
 */
using UnityEngine;

public class NewRestaurant : MonoBehaviour
{
    public static string keyNewRes;
    void Start()
    {
        keyNewRes = "NewRestaurant" + (15 * 14 + 11);
        if (PlayerPrefs.HasKey(keyNewRes))
        {
            gameObject.SetActive(false);
        }

        if (PlayerPrefsX.GetInt("Levels", 1) >= 15 * 14 + 11)
        {
            gameObject.SetActive(false);
        }
    }

    public void ClickButton()
    {
        PlayerPrefs.SetInt(keyNewRes, 1);
        gameObject.SetActive(false);
    }
}
