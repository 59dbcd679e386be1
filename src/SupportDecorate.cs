using System;
using UnityEngine;

/// <summary>Helpers shared by the restaurants' decoration screens.</summary>
public static class SupportDecorate
{
    /// <summary>
    /// True when the decoration under key ("Dem{n}{item}{number}") is ready: no wait is stored,
    /// or the stored end time (DateTime text) has passed.
    /// </summary>
    public static bool CheckFinishTimeDecorate(string key)
    {
        if (!PlayerPrefs.HasKey(key))
        {
            return true;
        }
        DateTime end;
        if (!DateTime.TryParse(PlayerPrefs.GetString(key), out end))
        {
            return true;
        }
        return end <= DateTime.Now;
    }
}
