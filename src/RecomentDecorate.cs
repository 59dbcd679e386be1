using System;
using UnityEngine;

/// <summary>The decoration recommendation shown once a day.</summary>
public static class RecomentDecorate
{
    const string KEY_DAY = "RecomentDecorateDay";

    /// <summary>Records today (local date) as the day the decoration screen was last recommended.</summary>
    public static void SetKeyNewDay()
    {
        PlayerPrefs.SetString(KEY_DAY, DateTime.Now.ToShortDateString());
    }
}
