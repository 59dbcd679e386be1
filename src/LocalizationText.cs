using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The game's texts by key. The English table is the text asset Resources/Localization, each
/// other language's table Resources/Localization_CODE (Localization_JA, ...): one entry per
/// line, "KEY&lt;TAB&gt;text", where "\n" in the text stands for a line break and lines starting
/// with '#' are comments. A key missing from the table of the language in use falls back to the
/// English text. The chosen code is kept in PlayerPrefs "DEFAULT_LANGUAGE" (codes EN, DE, CN,
/// ES, FR, IT, JA, KO, PT, RU, as SettingControler.ChooseLanguage sets them).
/// </summary>
public static class LocalizationText
{
    const string KEY_LANGUAGE = "DEFAULT_LANGUAGE";
    const string DEFAULT_CODE = "EN";
    const string TABLE_PATH = "Localization";

    static Dictionary<string, string> english;
    static Dictionary<string, string> table;
    static readonly HashSet<string> reportedMissing = new HashSet<string>();
    static string currentLanguage;

    /// <summary>The text for key in the language in use, else in English; a key missing from
    /// both tables comes back as itself.</summary>
    public static string GetText(string key)
    {
        if (key == null)
        {
            return string.Empty;
        }
        if (table == null)
        {
            LoadLanguage(GetLanguage());
        }
        string text;
        if (table.TryGetValue(key, out text) || english.TryGetValue(key, out text))
        {
            return text;
        }
        if (reportedMissing.Add(key))
        {
            Debug.LogWarning("LocalizationText: no text for key \"" + key + "\"");
        }
        return key;
    }

    /// <summary>Makes code the language in use, switches to its table and stores it under
    /// DEFAULT_LANGUAGE.</summary>
    public static void SetLanguage(string code)
    {
        if (string.IsNullOrEmpty(code))
        {
            code = DEFAULT_CODE;
        }
        currentLanguage = code;
        PlayerPrefs.SetString(KEY_LANGUAGE, code);
        LoadLanguage(code);
    }

    /// <summary>The language code in use: the one set last, else the stored one, else EN.</summary>
    public static string GetLanguage()
    {
        if (string.IsNullOrEmpty(currentLanguage))
        {
            currentLanguage = PlayerPrefs.GetString(KEY_LANGUAGE, DEFAULT_CODE);
            if (string.IsNullOrEmpty(currentLanguage))
            {
                currentLanguage = DEFAULT_CODE;
            }
        }
        return currentLanguage;
    }

    /// <summary>Makes the table of code (the English one for EN) the table in use.</summary>
    static void LoadLanguage(string code)
    {
        if (english == null)
        {
            english = LoadTable(TABLE_PATH);
        }
        table = code == DEFAULT_CODE ? english : LoadTable(TABLE_PATH + "_" + code);
    }

    static Dictionary<string, string> LoadTable(string path)
    {
        Dictionary<string, string> result = new Dictionary<string, string>();
        TextAsset asset = Resources.Load<TextAsset>(path);
        if (asset == null || string.IsNullOrEmpty(asset.text))
        {
            Debug.LogError("LocalizationText: the table Resources/" + path + " is missing or empty");
            return result;
        }
        string[] lines = asset.text.Split('\n');
        for (int i = 0; i < lines.Length; i++)
        {
            string line = lines[i].TrimEnd('\r');
            if (line.Length == 0 || line[0] == '#')
            {
                continue;
            }
            int tab = line.IndexOf('\t');
            if (tab <= 0)
            {
                continue;
            }
            string key = line.Substring(0, tab);
            string text = line.Substring(tab + 1).Replace("\\n", "\n");
            // A key listed twice keeps its last text.
            result[key] = text;
        }
        return result;
    }
}
