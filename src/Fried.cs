using UnityEngine;

/// <summary>
/// Marks a side-dish slot (fries, soup, guacamole, donut hole...) with its index in
/// GameManage.Fried and the "Fried" + index entry of GameManage.List_Fried that the order classes
/// free again when the dish is served or thrown away.
/// </summary>
public class Fried : MonoBehaviour
{
    public int index;
}
