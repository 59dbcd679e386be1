/*
 * Keeps per-food order counters and order lists in static fields shared across the game; the
 * component itself only stores itself in instance. Start and ResetRandom both zero every num
 * counter, and ResetRandom also copies the saved order ids back into listOrderFood. Because the
 * fields are static, they outlive this component and any scene load.
 */
using System.Collections.Generic;
using UnityEngine;

public class IndexFood7 : MonoBehaviour
{
    /// <summary>
    /// These lists have no initializer, so they stay null until assigned; only the two order lists
    /// start empty.
    /// </summary>
    public static List<int> listSubway;
    public static List<int> listDonut;
    public static List<int> listCoca;
    public static List<int> listSoup;
    public static List<int> listFoodAll;
    public static List<int> listOrderFood = new List<int>();
    public static List<int> listOrderFoodSave = new List<int>();
    public static int numSubway;
    public static int numSubway1;
    public static int numSubway2;
    public static int numSubway3;
    public static int numSubway4;
    public static int numSubway5;
    public static int numSubway6;
    public static int numSubway7;
    /// <summary>
    /// The max counters are not written anywhere in this class.
    /// </summary>
    public static int maxSubway1;
    public static int maxSubway2;
    public static int maxSubway3;
    public static int maxSubway4;
    public static int maxSubway5;
    public static int maxSubway6;
    public static int maxSubway;
    public static int maxSubway7;
    public static int numDonut;
    public static int maxDonut;
    public static int numCoca;
    public static int maxCoca;
    public static int numSoup;
    public static int maxSoup;
    public static IndexFood7 instance;
    public static bool isCall = false;

    // Use this for initialization
    private void Start()
    {
        instance = this;

        IndexFood7.numSubway = 0;
        IndexFood7.numSubway1 = 0;
        IndexFood7.numSubway2 = 0;
        IndexFood7.numSubway3 = 0;
        IndexFood7.numSubway4 = 0;
        IndexFood7.numSubway5 = 0;
        IndexFood7.numSubway6 = 0;
        IndexFood7.numSubway7 = 0;
        IndexFood7.numDonut = 0;
        IndexFood7.numCoca = 0;
        IndexFood7.numSoup = 0;
    }

    public static void ResetRandom()
    {
        IndexFood7.numSubway = 0;
        IndexFood7.numSubway1 = 0;
        IndexFood7.numSubway2 = 0;
        IndexFood7.numSubway3 = 0;
        IndexFood7.numSubway4 = 0;
        IndexFood7.numSubway5 = 0;
        IndexFood7.numSubway6 = 0;
        IndexFood7.numSubway7 = 0;
        IndexFood7.numDonut = 0;
        IndexFood7.numCoca = 0;
        IndexFood7.numSoup = 0;
        // Saved ids are appended without clearing listOrderFood first: with 2 ids present and 3
        // saved, the list ends with 5, old ones first.
        for (int i = 0; i < IndexFood7.listOrderFoodSave.Count; i++)
        {
            IndexFood7.listOrderFood.Add(IndexFood7.listOrderFoodSave[i]);
        }
    }
}
