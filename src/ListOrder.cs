/*
 * Holds order data and a static handle to the most recently awakened instance, resetting checkCus
 * whenever enabled.
 */
using UnityEngine;
using UnityEngine.UI;

public class ListOrder : MonoBehaviour {

    public static ListOrder instance;
    public GameObject Coins;
    public int OrderID;

    private void Awake()
    {
        instance = this;
    }

    private void OnEnable()
    {
        checkCus = false;
    }
    public int[] idFood;
    public bool checkCus;
}
