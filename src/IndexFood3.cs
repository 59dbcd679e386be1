using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Order counters and order pool of the donut restaurant (levels 71-100). LoadData.LoadFood3
/// fills the max arrays (MenuDonut columns 3-8 vanilla, 9-14 chocolate), the hole and coffee
/// limits and listOrderFood; PlayerController counts against them. Index 0 of each counter array
/// is the running total, 1-5 the per-variant counts. All of it is static.
/// </summary>
public class IndexFood3 : MonoBehaviour
{
    public static int[] ArrayNumVanilla = new int[6];
    public static int[] ArrayMaxVanilla = new int[6];
    public static int[] ArrayNumChocolate = new int[6];
    public static int[] ArrayMaxChocolate = new int[6];
    public static List<int> listOrderFood = new List<int>();
    public static List<int> listOrderFoodSave = new List<int>();
    public static int numHole;
    public static int maxHole;
    public static int numCoffe;
    public static int maxCoffe;
    public static IndexFood3 instance;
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
        for (int i = 0; i < ArrayNumVanilla.Length; i++)
        {
            ArrayNumVanilla[i] = 0;
        }
        for (int i = 0; i < ArrayNumChocolate.Length; i++)
        {
            ArrayNumChocolate[i] = 0;
        }
        numHole = 0;
        numCoffe = 0;
    }
}
