/*
 * Runs the downloader controller's startup as a standalone launch and logs what it did. Main
 * points the data folder, builds the controller on an inactive object and wires its texts,
 * downloader, progress bar and version popup before switching it on. EngineHost then runs frames
 * until the active scene's build index changes or 30 seconds pass. Afterwards the language, tip
 * text, stored remote settings, version string and GameSetting level values are logged. The exit
 * code is 0 when a scene change happened and 1 on timeout.
 */
using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Does Unity's part at launch: points the data folders, creates the boot scene's controller
/// (EasyDownloaderExample) with the objects its serialized fields need, and runs frames until it
/// has asked for the next scene (or 30 simulated seconds have passed), printing the log.
/// The persistent folder is the one Application.persistentDataPath names (the setting
/// GAME_PERSISTENT_DATA_PATH, else a folder per user).
/// </summary>
public static class Program
{
    public static int Main()
    {
        EngineHost.SetDataPath(Path.Combine(AppContext.BaseDirectory, "data"));
        Debug.Log("data: " + Application.dataPath + "  persistent: " + Application.persistentDataPath);

        // Checked before the controller runs, so the log can tell a language saved by an earlier
        // launch from one set during this run.
        bool savedLanguage = PlayerPrefs.HasKey("DEFAULT_LANGUAGE");
        GameObject boot = new GameObject("EasyDownloaderExample");
        // Kept inactive so the component's Awake and OnEnable wait until the reactivation below,
        // when every field is already assigned.
        boot.SetActive(false);
        EasyDownloaderExample controller = boot.AddComponent<EasyDownloaderExample>();
        controller.loadingTxt = new GameObject("LoadingText").AddComponent<Text>();
        controller.processtxt = new GameObject("ProcessText").AddComponent<Text>();
        controller.downloader = new GameObject("Downloader").AddComponent<UploadAndDownload>();
        GameObject barPanel = new GameObject("LoadingBar");
        barPanel.SetActive(false);
        Image bar = new GameObject("ProgressBar").AddComponent<Image>();
        bar.transform.SetParent(barPanel.transform);
        // process is private, so the progress image is set through reflection; the name must match
        // that field exactly.
        typeof(EasyDownloaderExample).GetField("process", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(controller, bar);
        controller.popupUpdate = new GameObject("PopupUpdate");
        controller.popupUpdate.SetActive(false);
        controller.updateVersion = controller.popupUpdate.AddComponent<CheckVersion>();
        boot.SetActive(true);

        // Any other build index counts as the next scene: starting at 0, a load of scene 1 ends
        // the loop.
        int startScene = SceneManager.GetActiveScene().buildIndex;
        bool loaded = EngineHost.RunUntil(() => SceneManager.GetActiveScene().buildIndex != startScene, 30f);
        Debug.Log("language: " + LocalizationText.GetLanguage()
            + (savedLanguage ? " (the saved DEFAULT_LANGUAGE read back" : " (set from the system language " + Application.systemLanguage)
            + ", IdCountry " + PlayerPrefs.GetInt("IdCountry") + ")");
        Debug.Log("tip shown: " + controller.loadingTxt.text);
        Debug.Log("remote settings: " + (PlayerPrefs.HasKey("KEY_CONTENT_PLIST") ? "stored from the plist" : "none"));
        // stringVersion is private too, so the version read from the NewVersion table is fetched
        // by reflection.
        Debug.Log("NewVersion read: " + typeof(EasyDownloaderExample).GetField("stringVersion", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(controller) + "  level data: goal type " + GameSetting.isFinish
            + ", time " + GameSetting.TIME_LEVEL + ", customers " + GameSetting.CUS_NUM + ", target " + GameSetting.STAR1
            + ", foods " + GameSetting.FoodID1 + "/" + GameSetting.FoodID2 + "/" + GameSetting.FoodID3
            + ", burger orders " + IndexFood.maxBurger + "/" + IndexFood.maxBurger1);
        Debug.Log(loaded
            ? "next scene: " + SceneManager.GetActiveScene().buildIndex + ", level " + GameSetting.Num_Levels
              + ", class " + GameSetting.Num_Class + ", restaurant " + GameSetting.idRestaurant
            : "no scene was asked for within 30 s");
        EngineHost.Quit();
        // 0 tells the caller a scene change was requested; 1 means the 30 s limit ran out.
        return loaded ? 0 : 1;
    }
}
