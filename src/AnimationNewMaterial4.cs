/*
 * Plays a one-time highlight on a food button the first time an ingredient chosen for the level
 * appears. Start compares the attached DragButton4's FoodID with the ingredients picked by
 * GameSetting.FoodID1 and FoodID2. On a match with no saved PlayerPrefs key, it writes the key and
 * then starts AnimationStart. Because the key is written before the coroutine runs, the highlight
 * does not replay on later loads while the key stays saved. AnimationStart waits, pops the
 * object's scale up and back, and then adds a star effect as a child.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AnimationNewMaterial4 : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {

        var drag = gameObject.GetComponent<DragButton4>();
        // FoodID1 values 1 and 2 have no highlight, while 3 to 6 each pair one DragButton4
        // function with one key. For example, FoodID1 = 4 on a Ginger button with no "OpenGinger"
        // key sets the key and starts the coroutine; a button with any other function does
        // nothing.
        switch (GameSetting.FoodID1)
        {
            case 1:
                break;
            case 2:
                break;
            case 3:
                if (drag.FoodID == DragButton4.Function.Salmon)
                {
                    if (!PlayerPrefs.HasKey("OpenSalmon"))
                    {
                        PlayerPrefs.SetInt("OpenSalmon", 1);
                        StartCoroutine(AnimationStart());
                    }
                }
                break;
            case 4:
                if (drag.FoodID == DragButton4.Function.Ginger)
                {
                    if (!PlayerPrefs.HasKey("OpenGinger"))
                    {
                        PlayerPrefs.SetInt("OpenGinger", 1);
                        StartCoroutine(AnimationStart());
                    }
                }
                break;
            case 5:
                if (drag.FoodID == DragButton4.Function.Avocado)
                {
                    if (!PlayerPrefs.HasKey("OpenAvocado"))
                    {
                        PlayerPrefs.SetInt("OpenAvocado", 1);
                        StartCoroutine(AnimationStart());
                    }
                }
                break;
            case 6:
                if (drag.FoodID == DragButton4.Function.Seaweed)
                {
                    if (!PlayerPrefs.HasKey("OpenSeaweed"))
                    {
                        PlayerPrefs.SetInt("OpenSeaweed", 1);
                        StartCoroutine(AnimationStart());
                    }
                }
                break;
            default:
                break;
        }
        // This switch runs whatever the first one did. Its functions (PanSoup, Onion) differ from
        // those in the first switch, so a button starts at most one coroutine.
        switch (GameSetting.FoodID2)
        {
            case 1:
                if (drag.FoodID == DragButton4.Function.PanSoup)
                {
                    if (!PlayerPrefs.HasKey("OpenSoup"))
                    {
                        PlayerPrefs.SetInt("OpenSoup", 1);
                        StartCoroutine(AnimationStart());
                    }
                }
                break;
            case 2:
                if (drag.FoodID == DragButton4.Function.Onion)
                {
                    if (!PlayerPrefs.HasKey("OpenOnion"))
                    {
                        PlayerPrefs.SetInt("OpenOnion", 1);
                        StartCoroutine(AnimationStart());
                    }
                }
                break;
            default:
                break;
        }
    }
    IEnumerator AnimationStart()
    {
        // WaitForSeconds uses scaled time, so this delay stretches when Time.timeScale is lowered.
        yield return new WaitForSeconds(5.5f);
        // The grow tween uses estimated (unscaled) time, but the return tween and the star spawn
        // use the default scaled timing.
        LeanTween.scale(gameObject, new Vector3(1.2f, 1.2f, 1f), 0.3f).setUseEstimatedTime(true).setEase(LeanTweenType.easeOutBack).setOnComplete(() =>
        {
            LeanTween.scale(gameObject, Vector3.one, 0.3f).setOnComplete(() =>
            {
                // The spawn position is overridden below by parenting and resetting local scale
                // and position, so the star sits at the button's centre at its own size.
                var start = Instantiate(Resources.Load("Prefab/starUpgrade"), Vector3.one, Quaternion.identity) as GameObject;
                start.transform.parent = this.transform;
                start.transform.localScale = Vector3.one;
                start.transform.localPosition = Vector3.zero;
                start.SetActive(true);
            });
        });
    }
}
