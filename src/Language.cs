/// <summary>
/// The languages of the settings flags, numbered as PlayerPrefs "IdCountry"; each name is the
/// code LocalizationText.SetLanguage takes.
/// </summary>
public enum Language
{
    EN = 0,
    DE = 1,
    CN = 2,
    ES = 3,
    FR = 4,
    IT = 5,
    JA = 6,
    KO = 7,
    PT = 8,
    RU = 9
}
