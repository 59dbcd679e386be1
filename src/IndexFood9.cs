/*
 * Holds static counters used when orders are generated at random: counts and caps for four waffle
 * and four cookie variants, a beer count and cap, and lists of order ids. Start and ResetRandom
 * set the counts back to zero.
 */
using System.Collections.Generic;
using UnityEngine;

public class IndexFood9 : MonoBehaviour
{
    //Random food 
    public static int[] ArrayNumWaffle = new int[4];
    public static int[] ArrayMaxWaffle = new int[4] ;
    public static int[] ArrayNumCookie = new int[4] ;
    public static int[] ArrayMaxCookie = new int[4] ;
    public static List<int> listOrderFood = new List<int>();
    public static List<int> listOrderFoodSave = new List<int>();
    public static List<int> listFoodAll;
    //Beer
    public static int numBeer;
    public static int maxBeer;
    public static IndexFood9 instance;
    public static bool isCall;
    /// <summary>
    /// Statics outlive the scene, so Start zeroes the counts again every time this object starts.
    /// </summary>
    void Start()
    {
        instance = this;
        for (int i = 0; i < ArrayNumWaffle.Length; i++)
        {
            ArrayNumWaffle[i] = 0;
        }
        for (int i = 0; i < ArrayNumCookie.Length; i++)
        {
            ArrayNumCookie[i] = 0;
        }
        numBeer = 0;

    }
    public static void ResetRandom()
    {
        numBeer = 0;
        for (int i = 0; i < ArrayNumWaffle.Length; i++)
        {
            ArrayNumWaffle[i] = 0;
        }
        for (int i = 0; i < ArrayNumCookie.Length; i++)
        {
            ArrayNumCookie[i] = 0;
        }
        // Appends the saved order ids to listOrderFood without clearing it first, so any entries
        // already there stay ahead of them.
        for (int i = 0; i < listOrderFoodSave.Count; i++)
        {
            listOrderFood.Add(listOrderFoodSave[i]);
        }
    }

}
