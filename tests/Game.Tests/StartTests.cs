/*
 * Boots the startup controller on a bare object graph and runs the engine until it changes scene,
 * checking what a first run and a returning save leave behind. Each test begins with Host.Fresh,
 * so preferences saved by one test cannot steer the next.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class StartTests
{
    internal static EasyDownloaderExample Boot()
    {
        EasyDownloaderExample boot = Host.Make<EasyDownloaderExample>();
        boot.loadingTxt = Host.Part<Text>();
        boot.processtxt = Host.Part<Text>();
        boot.downloader = Host.Part<UploadAndDownload>();
        Image bar = Host.Part<Image>("Bar", Host.Obj("LoadingBar", null, false).transform);
        Host.Set(boot, "process", bar);
        boot.updateVersion = Host.Part<CheckVersion>();
        // The controller is turned on last, so it starts with every reference already in place.
        boot.gameObject.SetActive(true);
        return boot;
    }

    [Fact]
    public void FirstRunSetsLanguageReadsTheTutorialLevelAndLoadsItsScene()
    {
        Host.Fresh();
        EasyDownloaderExample boot = Boot();

        Assert.True(EngineHost.RunUntil(() => SceneManager.GetActiveScene().buildIndex == 3, 20f));
        Assert.Equal("EN", PlayerPrefs.GetString("DEFAULT_LANGUAGE"));
        Assert.False(string.IsNullOrEmpty(boot.loadingTxt.text));
        Assert.DoesNotContain("TipText", boot.loadingTxt.text);
        Assert.Equal(1, GameSetting.Num_Levels);
        Assert.Equal(1, GameSetting.Num_Class);
        Assert.True(GameSetting.TIME_LEVEL > 0 && GameSetting.CUS_NUM > 0 && GameSetting.STAR1 > 0);
        Assert.True(IndexFood.isCall);
        Assert.Contains("<plist", PlayerPrefs.GetString("KEY_CONTENT_PLIST"));
        // Unity's overloaded equality reports a destroyed component as null, so this holds only if
        // the scene load left the controller alive.
        Assert.True(boot != null, "the controller survives the scene load (DontDestroyOnLoad)");
    }

    [Fact]
    public void ASavedLanguageIsReadBackAndAPlayedTutorialLeadsToTheMap()
    {
        Host.Fresh();
        PlayerPrefs.SetString("DEFAULT_LANGUAGE", "FR");
        // With the tutorial flag saved, boot goes to the map (scene 2) instead of the tutorial
        // scene (3).
        PlayerPrefs.SetInt("TutorialDay1", 1);
        Boot();

        Assert.True(EngineHost.RunUntil(() => SceneManager.GetActiveScene().buildIndex == 2, 20f));
        Assert.Equal("FR", LocalizationText.GetLanguage());
        Assert.Equal(SettingControler.OnGetLanguageID("FR"), PlayerPrefs.GetInt("IdCountry"));
        // The language is static, so it is put back to EN to keep it from leaking into later
        // tests.
        LocalizationText.SetLanguage("EN");
    }
}
