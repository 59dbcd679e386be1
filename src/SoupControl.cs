using UnityEngine;

/// <summary>
/// Marks a sushi-restaurant soup bowl with its index in GameManage.Fried and the "Fried" + index
/// entry of GameManage.List_Fried, which DragOderFood4 frees when the soup is served or thrown
/// away.
/// </summary>
public class SoupControl : MonoBehaviour
{
    public int index;
}
