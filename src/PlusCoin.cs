/*
 * Animates a floating text once at Start and then destroys it.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlusCoin : MonoBehaviour {
    public Text txtNUmber;
    // Use this for initialization
    void Start () {
        Vector3 targetVec = transform.localPosition + new Vector3(0, 30, 0);
        Color targetColor = gameObject.GetComponent<Text>().color;
        transform.localScale = new Vector3(0.9f,0.9f,1);
        // Chained tweens: the text grows from 0.9 to full size in 0.2s and rises 30 units above
        // its spawn position over 0.8s. It then fades to yellow with zero alpha over 0.2s and is
        // destroyed.
        LeanTween.scale(gameObject, Vector3.one, 0.2f).setEase(LeanTweenType.easeOutQuart).setOnComplete(()=> {
            LeanTween.moveLocal(gameObject, targetVec, 0.8f).setOnComplete(()=> {
                LeanTween.textColor(gameObject.GetComponent<RectTransform>(), new Color(1,1,0, 0), 0.2f).setOnComplete(()=> {
                    Destroy(gameObject);
                });
            });
        });
    }
}
