/*
 * Runs a one-shot heart animation when the static isHeartAnimation flag is set at Start; the flag
 * is cleared at once and the heart is placed over the child for the current heart count. One
 * second later, if TutorialSubHeart is unset, the tutorial step is reset, and the heart then
 * drops, doubles in scale and shrinks to nothing.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class HeartController : MonoBehaviour
{
    [SerializeField]GameObject heartAnimation;
    public static bool isHeartAnimation;
    private void Start()
    {
        if (isHeartAnimation)
        {
            heartAnimation.SetActive(true);
            int currentHeart = GameConstan.GetHeart();
            // The offset is 3 here, so with 2 hearts the heart sits on child 5.
            heartAnimation.transform.localPosition = transform.GetChild(3 + currentHeart).localPosition;
            isHeartAnimation = false;
            StartCoroutine(FlyHeart());
        }
    }

    IEnumerator FlyHeart()
    {
        yield return new WaitForSeconds(1);
        if (!PlayerPrefs.HasKey("TutorialSubHeart"))
        {
            TutorialMap.instance.SetStep(0);
        }
        // Checks the heart object itself, so a destroyed heart skips the tweens.
        if (heartAnimation)
        {
            LeanTween.moveLocalY(heartAnimation, -150, 0.6f);
            LeanTween.scale(heartAnimation, new Vector3(2, 2, 2), 0.4f).setOnComplete(() =>
            {
                LeanTween.scale(heartAnimation, Vector3.zero, 0.4f);
            });
        }
    }

    IEnumerator AddHeartFree()
    {
        // After 1.2 seconds, adds the PopupHeartFree prefab from Resources under Canvas.
        yield return new WaitForSeconds(1.2f);
        GameObject game = Instantiate(Resources.Load("Prefab/PopupHeartFree") as GameObject);
        game.transform.parent = GameObject.Find("Canvas").transform;
        game.transform.localPosition = Vector3.zero;
        game.transform.localScale = Vector3.one;
    }
}
