using UnityEngine;
using UnityEngine.UI;

/// <summary>The player's Facebook picture on the map (set by PopupFaceBook and FBController).</summary>
public class AvatarFB : MonoBehaviour
{
    public static AvatarFB instance;

    public Image avatar;

    void Awake()
    {
        instance = this;
    }
}
