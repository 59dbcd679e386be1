using System;
using Prime31;
using UnityEngine;

/// <summary>
/// The cloud save: the player's progress (a PlayerGameData record) is written to and read from
/// the cloud key-value store once the platform user is signed in. Signed out, saving and loading
/// only report that nobody is signed in.
/// </summary>
public class GPGS_CloudSave
{
    const string KEY_RECORD = "PlayerGameData";

    static GPGS_CloudSave _instance;

    public static GPGS_CloudSave Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new GPGS_CloudSave();
            }
            return _instance;
        }
    }

    public bool Authenticated
    {
        get { return Social.localUser.authenticated; }
    }

    /// <summary>Starts the platform sign-in; the saved progress is read once it succeeds.</summary>
    public void Init()
    {
        Debug.Log("[CloudSave] Init");
        AuthenticateUser();
    }

    public void AuthenticateUser()
    {
        Social.localUser.Authenticate(delegate (bool success)
        {
            Debug.Log("[CloudSave] sign-in " + (success ? "succeeded" : "failed"));
            if (success)
            {
                LoadFromCloud();
            }
            else
            {
                AdsController.isDataOnCloud = 0;
            }
        });
    }

    /// <summary>Writes the current progress as the cloud record; returns what happened.</summary>
    public string SaveToCloud()
    {
        if (!Authenticated)
        {
            Debug.Log("[CloudSave] SaveToCloud: nobody is signed in, nothing saved");
            return "Not signed in";
        }
        PlayerPrefs.SetString("LastSavedDate", DateTime.Now.ToString());
        PlayerGameData.SaveData(new PlayerGameData());
        return "Saved";
    }

    /// <summary>
    /// Reads the cloud record into AdsController.cloud_playerGameData (PlayerGameData.LoadSave
    /// applies it when it is further ahead) and sets AdsController.isDataOnCloud.
    /// </summary>
    public string LoadFromCloud()
    {
        if (!Authenticated)
        {
            Debug.Log("[CloudSave] LoadFromCloud: nobody is signed in");
            AdsController.isDataOnCloud = 0;
            return "Not signed in";
        }
        bool hasRecord = !string.IsNullOrEmpty(P31Prefs.getString(KEY_RECORD));
        PlayerGameData.LoadSave();
        AdsController.isDataOnCloud = hasRecord ? 1 : 0;
        return hasRecord ? "Loaded" : "No saved game";
    }

    /// <summary>The platform's saved-games screen; this build has none, so the call is logged.</summary>
    public void showUI()
    {
        Debug.Log("[CloudSave] showUI: " + (Authenticated ? "no saved-games screen on this platform" : "nobody is signed in"));
    }
}
