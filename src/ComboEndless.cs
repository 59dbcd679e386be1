/*
 * Shows a floating combo reward. It sets the "+numGem" label and pops the combo object to 1.3
 * scale, then holds and shrinks it while the label rises. The object destroys itself after 2.5
 * seconds.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class ComboEndless : MonoBehaviour
{
    public int numGem;
    [SerializeField]
    private GameObject conbo;
    [SerializeField]
    private Text textGem;
    // Use this for initialization
    void Start()
    {
        textGem.text = "+" + numGem;
        LeanTween.scale(conbo, new Vector3(1.3f, 1.3f, 1.0f), .25f).setOnComplete(() =>
        {
            LeanTween.scale(conbo, new Vector3(1.3f, 1.3f, 1.0f), 2).setOnComplete(() =>
            {
                LeanTween.scale(conbo, Vector3.zero, 5);
            });
            LeanTween.moveLocalY(textGem.gameObject, 400, 5.5f).setEase(LeanTweenType.easeOutBack);
        });
        StartCoroutine(DestroyObject());
    }

    IEnumerator DestroyObject()
    {
        // At 2.5 s the 0.25 s pop and the 2 s hold are over, so destruction comes early in the 5 s
        // shrink.
        yield return new WaitForSeconds(2.5f);
        Destroy(gameObject);
    }
}
