/*
 * Clears every PlayerPrefs key and every P31Prefs entry, wiping all saved progress.
 */
using Prime31;
using UnityEngine;
using UnityEngine.UI;

public class ResetGame : MonoBehaviour
{

  // Use this for initialization
  void Start()
  {

  }
  public void ReSetgame()
  {
    PlayerPrefs.DeleteAll();
    Prime31.P31Prefs.removeAll();
  }
}
