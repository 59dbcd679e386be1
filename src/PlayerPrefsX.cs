/*
 * Thin wrappers over PlayerPrefs that store booleans as 0/1 ints and longs as decimal strings, and
 * whose getters return a caller's default when a key is absent.
 */
using System;
using UnityEngine;

public class PlayerPrefsX
{
	public static void SetBool(string name, bool booleanValue)
	{
		PlayerPrefs.SetInt(name, (!booleanValue) ? 0 : 1);
	}

	public static bool GetBool(string name)
	{
		// Only a stored 1 counts as true. A missing key reads as 0 and so returns false.
		bool result = PlayerPrefs.GetInt(name) == 1;
		return result;
	}

	/// <summary>
	/// The default applies only to an absent key. A stored 0 still returns false.
	/// </summary>
	public static bool GetBool(string name, bool defaultValue)
	{
		bool result;
		if (PlayerPrefs.HasKey(name))
		{
			result = PlayerPrefsX.GetBool(name);
		}
		else
		{
			result = defaultValue;
		}
		return result;
	}

	public static void SetInt64(string name, long longValue)
	{
		PlayerPrefs.SetString(name, longValue.ToString());
	}

	public static long GetInt64(string name, long defaultValue)
	{
		// A missing key yields the default's text, which converts back unchanged. A stored
		// non-numeric string makes Convert.ToInt64 throw FormatException.
		return Convert.ToInt64(PlayerPrefs.GetString(name, defaultValue.ToString()));
	}

	public static int GetInt(string name)
	{
		return PlayerPrefs.GetInt(name);
	}

	/// <summary>
	/// The default is used only when the key is missing, so a stored 0 is returned as 0.
	/// </summary>
	public static int GetInt(string name, int defaultValue)
	{
		int result;
		if (PlayerPrefs.HasKey(name))
		{
			result = PlayerPrefs.GetInt(name);
		}
		else
		{
			result = defaultValue;
		}
		return result;
	}

	public static float GetFloat(string name, float defaultValue)
	{
		float result;
		if (PlayerPrefs.HasKey(name))
		{
			result = PlayerPrefs.GetFloat(name);
		}
		else
		{
			result = defaultValue;
		}
		return result;
	}
}
