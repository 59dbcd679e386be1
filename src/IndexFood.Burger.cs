using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Order counters and order pool of the burger restaurant (levels 1-15). LoadData.LoadFood1 (and
/// EasyDownloaderExample for the first level) fills the max values and listOrderFood from the
/// MenuBurger row; PlayerController counts what it orders against them. Everything is static, so
/// the values outlive this component (the file IndexFood.cs holds IndexFood4, IndexFood6 and
/// PriceController, hence this file name).
/// </summary>
public class IndexFood : MonoBehaviour
{
    public static List<int> listOrderFood = new List<int>();
    public static List<int> listOrderFoodSave = new List<int>();
    public static int numBurger,
                        numBurger1,
                        numBurger2,
                        numBurger3,
                        numBurger4,
                        numBurger5,
                        maxBurger,
                        maxBurger1,
                        maxBurger2,
                        maxBurger3,
                        maxBurger4,
                        maxBurger5,
                        numCoca,
                        maxCoca;

    public static IndexFood instance;
    public static bool isCall;

    /// <summary>
    /// Registers the instance and zeroes the served counters; the max limits and both order lists
    /// are left as LoadData set them.
    /// </summary>
    private void Start()
    {
        instance = this;
        numBurger = 0;
        numBurger1 = 0;
        numBurger2 = 0;
        numBurger3 = 0;
        numBurger4 = 0;
        numBurger5 = 0;
        numCoca = 0;
    }

    /// <summary>
    /// Zeroes every counter, then appends the saved orders to listOrderFood (not cleared first),
    /// as IndexFood4 does.
    /// </summary>
    public void ResetRandom()
    {
        numBurger = 0;
        numBurger1 = 0;
        numBurger2 = 0;
        numBurger3 = 0;
        numBurger4 = 0;
        numBurger5 = 0;
        numCoca = 0;
        for (int i = 0; i < listOrderFoodSave.Count; i++)
        {
            listOrderFood.Add(listOrderFoodSave[i]);
        }
    }
}
