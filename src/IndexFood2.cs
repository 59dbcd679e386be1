using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Order counters and order pool of the Mexican restaurant (levels 41-70). LoadData.LoadFood2
/// fills the max values and listOrderFood from the MenuMexican row; PlayerController counts the
/// burrito, taco, guacamole and drink orders against them. All of it is static.
/// </summary>
public class IndexFood2 : MonoBehaviour
{
    public static List<int> listOrderFood = new List<int>();
    public static List<int> listOrderFoodSave = new List<int>();
    public static int numBurrito,
                        numBurrito1,
                        numBurrito2,
                        maxBurrito,
                        maxBurrito1,
                        maxBurrito2,
                        numTaco,
                        numTaco1,
                        numTaco2,
                        numTaco3,
                        numTaco4,
                        numTaco5,
                        numTaco6,
                        numTaco7,
                        maxTaco,
                        maxTaco1,
                        maxTaco2,
                        maxTaco3,
                        maxTaco4,
                        maxTaco5,
                        maxTaco6,
                        maxTaco7,
                        numGuacamol,
                        maxGuacamol,
                        numCoca,
                        maxCoca;

    public static IndexFood2 instance;
    public static bool isCall;

    private void Start()
    {
        instance = this;
        ZeroCounters();
    }

    /// <summary>
    /// Zeroes the counters and appends the saved orders to listOrderFood (not cleared first); the
    /// max values are kept.
    /// </summary>
    public void ResetRandom()
    {
        ZeroCounters();
        for (int i = 0; i < listOrderFoodSave.Count; i++)
        {
            listOrderFood.Add(listOrderFoodSave[i]);
        }
    }

    private static void ZeroCounters()
    {
        numBurrito = 0;
        numBurrito1 = 0;
        numBurrito2 = 0;
        numTaco = 0;
        numTaco1 = 0;
        numTaco2 = 0;
        numTaco3 = 0;
        numTaco4 = 0;
        numTaco5 = 0;
        numTaco6 = 0;
        numTaco7 = 0;
        numGuacamol = 0;
        numCoca = 0;
    }
}
