/*
 * Shows the localized name and description of the achievement held by the AchievementItem on the
 * parent object. The Text on this object gets the name. The first other Text found on this object
 * or its children gets the description.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Linq;

public class AutoTranslateAchievement : MonoBehaviour {
    /// <summary>
    /// Holds the most recently enabled component, so with several on screen only the last one
    /// enabled is reachable here.
    /// </summary>
    public static AutoTranslateAchievement instance;
    int levelDone2;
    Text txtName;
    Text txtContent;
    AchievementType archivnetType2;
    // Use this for initialization
    void OnEnable()
    {
        instance = this;
    }

    void Start()
    {
        UpdateChangeLanguage();
    }

    void Update () {
	
	}

    public void UpdateChangeLanguage()
    {
        txtName = GetComponent<Text>();
        txtContent = GetComponentsInChildren<Text>().FirstOrDefault(t => t != txtName);

        AchievementItem achiItem = (AchievementItem)txtName.transform.parent.GetComponent(typeof(AchievementItem));
        archivnetType2 = achiItem.archivnetType;
        levelDone2 = achiItem.levelDone;

        Debug.LogError("thay ngon ngu = " + LocalizationText.GetLanguage());

        Debug.LogError("type = " + archivnetType2);
        LocalizationText.GetLanguage();
        txtName.text = LocalizationText.GetText("AchiName" + archivnetType2);

        // The content entry holds one description per level, separated by semicolons. A levelDone
        // of 0, 1 or 2 picks the matching piece; any other value leaves the description unchanged.
        string[] txtContent2 = LocalizationText.GetText("AchiContent" + archivnetType2).Split(';');

        if (levelDone2 == 0)
        {
            txtContent.text = txtContent2[0].ToString();

        }
        else if (levelDone2 == 1)
        {
            txtContent.text = txtContent2[1].ToString();
        }
        else if (levelDone2 == 2)
        {
            txtContent.text = txtContent2[2].ToString();
        }
    }
}
