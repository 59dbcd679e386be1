using System.Collections.Generic;

/// <summary>
/// Order counters and order pool of the cake shop (levels 16-40). LoadData.LoadFood8 fills
/// ArrayMaxCake from MenuCakeShop columns 3-15 (cake ids 0-12), the canolli and cream limits and
/// listOrderFood; PlayerController counts against them. ArrayNumCake[0] is the running total, the
/// other indexes the per-cake counts. Only static members are used.
/// </summary>
public static class IndexFood8
{
    public static int[] ArrayNumCake = new int[13];
    public static int[] ArrayMaxCake = new int[13];
    public static List<int> listOrderFood = new List<int>();
    public static List<int> listOrderFoodSave = new List<int>();
    public static int numCanolli;
    public static int maxCanolli;
    public static int numCream;
    public static int maxCream;
    public static bool isCall;

    /// <summary>
    /// Zeroes the counters and appends the saved orders to listOrderFood (not cleared first); the
    /// max values are kept.
    /// </summary>
    public static void ResetRandom()
    {
        for (int i = 0; i < ArrayNumCake.Length; i++)
        {
            ArrayNumCake[i] = 0;
        }
        numCanolli = 0;
        numCream = 0;
        for (int i = 0; i < listOrderFoodSave.Count; i++)
        {
            listOrderFood.Add(listOrderFoodSave[i]);
        }
    }
}
