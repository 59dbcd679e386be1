using System;
using UnityEngine;

/// <summary>
/// The cupcake truck: its level ("LevelCupcake"), the cupcakes it gives and the wait between two
/// batches (Cupcake table, read by CupcakeManage), and the player's cupcake count (the cake boost,
/// kept by GameConstan under "NumberCupcake").
/// </summary>
public static class SupportCupcake
{
    /// <summary>Truck level; 7 is the top.</summary>
    public static int levelCupcake = 1;
    /// <summary>Cupcakes given per batch at this level and at the next one.</summary>
    public static int numberCupcakeReward;
    public static int numberCupcakeReward2;
    /// <summary>Hours between two batches at this level and at the next one.</summary>
    public static double TIME_CUPCAKE1;
    public static int TIME_CUPCAKE2;
    /// <summary>Gems to raise the truck one level.</summary>
    public static int gemUpgrade;

    /// <summary>
    /// Gems to skip the running wait ("TimeCountCupcake", the end time): one gem per hour or part
    /// of an hour left, 0 when nothing is waiting.
    /// </summary>
    public static int gemPassCupcake
    {
        get
        {
            if (!PlayerPrefs.HasKey("TimeCountCupcake"))
            {
                return 0;
            }
            DateTime end;
            if (!DateTime.TryParse(PlayerPrefs.GetString("TimeCountCupcake"), out end))
            {
                return 0;
            }
            double hoursLeft = (end - DateTime.Now).TotalHours;
            return hoursLeft <= 0 ? 0 : (int)Math.Ceiling(hoursLeft);
        }
    }

    public static int GetNumberCupcake()
    {
        return GameConstan.GetNumberCupcake();
    }

    public static void AddNumberCupcake(int number)
    {
        GameConstan.AddNumberCupcake(number);
    }
}
