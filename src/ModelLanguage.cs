using UnityEngine;

/// <summary>A flag of the language popup; its Image shows the (de)selected flag of this language.</summary>
public class ModelLanguage : MonoBehaviour
{
    public Language language;
}
