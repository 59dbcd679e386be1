using System.Collections.Generic;

/// <summary>
/// Order counters and order pool of the seafood restaurant (levels 191-220). LoadData.LoadFood5
/// fills the max values and listOrderFood from the MenuSeafood row; PlayerController counts the
/// fish, shrimp, soup and drink orders against them. Only static members are used.
/// </summary>
public static class IndexFood1
{
    public static List<int> listOrderFood = new List<int>();
    public static List<int> listOrderFoodSave = new List<int>();
    public static int numFish,
                        numFish1,
                        numFish2,
                        numFish3,
                        numFish4,
                        maxFish,
                        maxFish1,
                        maxFish2,
                        maxFish3,
                        maxFish4,
                        numShrimp,
                        numShrimp1,
                        numShrimp2,
                        numShrimp3,
                        numShrimp4,
                        maxShrimp,
                        maxShrimp1,
                        maxShrimp2,
                        maxShrimp3,
                        maxShrimp4,
                        numCoca,
                        maxCoca,
                        numSoup,
                        maxSoup;

    public static bool isCall;

    /// <summary>
    /// Zeroes the counters and appends the saved orders to listOrderFood (not cleared first); the
    /// max values are kept.
    /// </summary>
    public static void ResetRandom()
    {
        numFish = 0;
        numFish1 = 0;
        numFish2 = 0;
        numFish3 = 0;
        numFish4 = 0;
        numShrimp = 0;
        numShrimp1 = 0;
        numShrimp2 = 0;
        numShrimp3 = 0;
        numShrimp4 = 0;
        numCoca = 0;
        numSoup = 0;
        for (int i = 0; i < listOrderFoodSave.Count; i++)
        {
            listOrderFood.Add(listOrderFoodSave[i]);
        }
    }
}
