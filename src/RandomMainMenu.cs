using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class RandomMainMenu : MonoBehaviour
{
  public Sprite spr1;
  public Sprite spr2;
  public Image imgBg;

  private void OnEnable()
  {
    // The upper bound of the int overload is exclusive, so value is 1 or 2 with equal odds.
    int value = Random.Range(1, 3);
    if (value == 1)
    {
      imgBg.sprite = spr1;
    }
    else
    {
      imgBg.sprite = spr2;
    }
  }

  // Use this for initialization
  void Start()
  {
  }

  // Update is called once per frame
  void Update()
  {
  }


}
