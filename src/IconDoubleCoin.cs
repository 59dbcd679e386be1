/*
 * Destroys its object at start unless game time is paused.
 */
using UnityEngine;

public class IconDoubleCoin : MonoBehaviour
{
   void Start()
    {
        if (Time.timeScale > 0)
        {
            Destroy(this.gameObject);
        }
    }
}
