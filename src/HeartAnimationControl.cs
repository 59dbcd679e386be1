/*
 * Runs a one-shot heart animation when the static isHeartAnimation flag is set at Start. The heart
 * is placed over the child that matches the current heart count. After one second the flag is
 * cleared and, if TutorialSubHeart is unset, the tutorial step and blue background are reset; the
 * heart then drops, doubles in size and shrinks away.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class HeartAnimationControl : MonoBehaviour
{
    [SerializeField]GameObject heartAnimation;
    public static bool isHeartAnimation;
    private void Start()
    {
        if (isHeartAnimation)
        {
            heartAnimation.SetActive(true);
            int currentHeart = GameConstan.GetHeart();
            // The child index is 4 plus the heart count, so 2 hearts picks child 6; the object
            // needs at least that many children.
            heartAnimation.transform.localPosition = transform.GetChild(4 + currentHeart).localPosition;
            StartCoroutine(FlyHeart());
        }
    }

    IEnumerator FlyHeart()
    {
        yield return new WaitForSeconds(1);
        // The flag is cleared only after the wait, so a Start during that second would play the
        // animation again.
        isHeartAnimation = false;
        if (!PlayerPrefs.HasKey("TutorialSubHeart"))
        {
            TutorialMap.instance.SetStep(0);
            LoadData.instance.buleBg.SetActive(false);
        }

        if (gameObject)
        {
            LeanTween.moveLocalY(heartAnimation, -150, 0.6f);
            LeanTween.scale(heartAnimation, new Vector3(2, 2, 2), 0.4f).setOnComplete(() =>
            {
                LeanTween.scale(heartAnimation, Vector3.zero, 0.4f);
            });
        }
    }

    /// <summary>
    /// After 1.2 seconds, spawns the PopupHeartFree prefab from Resources under Canvas, centred and
    /// at unit scale.
    /// </summary>
    IEnumerator AddHeartFree()
    {
        yield return new WaitForSeconds(1.2f);
        GameObject game = Instantiate(Resources.Load("Prefab/PopupHeartFree") as GameObject);
        game.transform.parent = GameObject.Find("Canvas").transform;
        game.transform.localPosition = Vector3.zero;
        game.transform.localScale = Vector3.one;
    }
}
