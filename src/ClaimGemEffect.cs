/*
 * Flies this object to the top bar's gem image over time seconds with DOTween, then pulses that
 * image up to 0.6 scale and back down to 0.43.
 */
using UnityEngine;
using DG.Tweening;

public class ClaimGemEffect : MonoBehaviour {
    public GameObject _target;
    public float speed;
    public float time;
    private int index;
    public Vector3 scaleTarget = Vector3.one;
	void Start () {
      // The target is looked up in Start, so TopBarMap.instance and its gem image must already
      // exist when this object starts.
      _target = TopBarMap.instance.imgGem.gameObject;       
        
            transform.DOMove(_target.transform.position, time).OnComplete(() =>
            {
                OnScaleTarget();
            });
       

    }

    void OnScaleTarget()
    {
        _target.transform.DOScale(new Vector3(0.6f, 0.6f, 0.6f),0.3f).OnComplete(() =>
        {
            _target.transform.DOScale(new Vector3(0.43f, 0.43f, 0.43f), 0.3f);
        });
    }
}
