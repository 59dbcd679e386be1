using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class cookingSmoke : MonoBehaviour {
    public ParticleSystem Smoke;

    // Use this for initialization
    void Start () {
		
	}

    // Update is called once per frame
    void Update()
    {
      
     // Smoke plays only while the game is running and neither the win nor the lose panel is
     // showing; this check runs every frame.
     if (GameSetting._gameState != GameSetting.GameState.isStart || GameManage.instance._gameLose.activeSelf == true || GameManage.instance._gameWin.activeSelf == true)
        {
            Smoke.Stop();
        }else
        {
            Smoke.Play();
        }

    }
}
