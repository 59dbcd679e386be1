/*
 * Holds the UI references for one mission row. OnClick claims the mission: it opens Database,
 * marks the mission finished by its content text, subtracts one from the done count and sets
 * GameManage._isClaim.
 */
using Mono.Data.Sqlite;
using UnityEngine;
using UnityEngine.UI;

public class MissionInfo : MonoBehaviour
{
    public Text txtMissionName;
    public Text txtMissionContent;
    public Text txtCoins;
    public Text txtXP;
    public Image imgComplete;
    public Button btnClaim_On;
    public Button btnClaim_Off;

    public void ClaimMission()
    {

    }

    public void OnClick()
    {
        Database.ConnectDB();
        Debug.Log("what's Name Missios :" + txtMissionContent.text + ":");
        GameConstan.isSaveSomeThing(txtMissionContent.text);
        // int.Parse throws if the coin or XP text is not a plain integer.
        int coins = int.Parse(txtCoins.text);
        int xps = int.Parse(txtXP.text);

        Database.update_isFinishMission(txtMissionContent.text);
        GameConstan.setNumberMission(-1);
        GameManage._isClaim = true;
    }
}
