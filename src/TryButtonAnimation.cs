/*
 * Every 3 seconds plays an iTween wobble on the Background object: it dips by 0.5 and shrinks to
 * 0.8 over 1 second, rocks from 30 to -10 to 0 degrees, then moves back and springs elastically to
 * full scale. That last tween ends at 3 seconds, when the next cycle starts.
 */
using UnityEngine;

public class TryButtonAnimation : MonoBehaviour {

    [SerializeField]
    private GameObject Background;

    [SerializeField]
    private GameObject Content;

    private float time = 1.0f;

	// Use this for initialization
	void Start () {
        InvokeRepeating ("Anim", 0f, 3f);
	} 

    void Anim ()
    {
        // The position is captured anew on every cycle and is the target of the return move that
        // begins at 1 second.
        Vector3 OriginalPosition = Background.transform.position ;

        iTween.MoveBy(Background ,iTween.Hash("y",-0.5f,"time",time,"easetype",iTween.EaseType.linear)); 
        iTween.ScaleTo(Background ,iTween.Hash("scale",Vector3.one* 0.8f ,"time",time,"easetype",iTween.EaseType.easeOutQuart));
        iTween.RotateTo(Background ,iTween.Hash("z",30,"time",time,"easetype",iTween.EaseType.easeOutQuart)); 
        iTween.RotateTo(Background ,iTween.Hash("z",-10,"time",time/2,"delay" ,time/2,"easetype",iTween.EaseType.linear)); 
        iTween.RotateTo(Background ,iTween.Hash("z",0,"time",time/2,"delay" ,time,"easetype",iTween.EaseType.linear)); 
        iTween.MoveTo(Background ,iTween.Hash("position",OriginalPosition,"time",time,"delay" ,time,"easetype",iTween.EaseType.easeOutQuart)); 
        iTween.ScaleTo (Background, iTween.Hash ("scale", Vector3.one, "time", time * 2, "delay", time , "easetype", iTween.EaseType.easeOutElastic));
    } 
}
