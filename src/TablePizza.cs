using UnityEngine;

/// <summary>
/// The pizza being assembled on the table (the first dish of the pizza restaurant). DragButton6
/// shows the dough and each topping as it is added; ResetTable clears the table when the pizza
/// goes into an oven or is thrown away.
/// </summary>
public class TablePizza : MonoBehaviour
{
    public GameObject Pizza;
    public GameObject Sauce;
    public GameObject Mozarella;
    public GameObject Peppers;
    public GameObject Mushrooms;
    public GameObject Pepperoni;

    public void ResetTable()
    {
        Pizza.SetActive(false);
        Sauce.SetActive(false);
        Mozarella.SetActive(false);
        Peppers.SetActive(false);
        Mushrooms.SetActive(false);
        Pepperoni.SetActive(false);
    }
}
