/*
 * Exercises the game's settings, cloud sync, Facebook, rating, endless mode, tutorial, what's-new,
 * quit and tester features through xUnit facts. Each fact builds the scene objects it needs with
 * the Host helpers and drives them by calling their methods or invoking button clicks. It then
 * checks PlayerPrefs, the GameConstan counters, on-screen texts and the active scene's build
 * index. MiscScene holds the pieces several facts share, and MiscLog captures console output so a
 * fact can see what the engine host logged when a URL was opened. Every fact begins with
 * Host.Fresh, and many set static game fields back at the end because static fields outlive a
 * single fact.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>What the map and settings scenes hold for these tests, and the console log.</summary>
static class MiscScene
{
    /// <summary>
    /// Sets the status InternetReachabilityVerifier reports: NetVerified when online is true,
    /// Offline otherwise. The field is static, so facts that switch it on call Net(false) before
    /// they end.
    /// </summary>
    public static void Net(bool online)
    {
        InternetReachabilityVerifier.StandInStatus = online
            ? InternetReachabilityVerifier.Status.NetVerified
            : InternetReachabilityVerifier.Status.Offline;
    }

    /// <summary>
    /// Creates, wires and activates a SoundManager. Facts call this before clicking buttons that
    /// play sounds, and most of them ignore the returned component.
    /// </summary>
    public static SoundManager Sound()
    {
        SoundManager s = Host.Wire(Host.Make<SoundManager>());
        s.gameObject.SetActive(true);
        return s;
    }

    /// <summary>
    /// Creates, wires and activates the background music component. The volume fact reads its
    /// audios array and its audioSouce from the returned object.
    /// </summary>
    public static BackgroudMusic Music()
    {
        BackgroudMusic m = Host.Wire(Host.Make<BackgroudMusic>());
        m.gameObject.SetActive(true);
        return m;
    }

    /// <summary>The map's UI handler, holding the popups it instantiates under its canvas.</summary>
    public static UIMapHandle MapUI()
    {
        // The handler object is created inactive, and its fields are filled before
        // SetActive(true). That way Unity's activation callbacks already see the canvas and the
        // popup templates.
        GameObject go = Host.Obj("UIMapHandle", null, false);
        UIMapHandle ui = go.AddComponent<UIMapHandle>();
        // Popups the handler instantiates land under this canvas under Unity's "(Clone)" names,
        // which is what the facts look up with transform.Find.
        ui.canvasParent = Host.Obj("Canvas");
        // Both popup templates stay inactive, so only the copies made from them can appear under
        // the canvas.
        ui.prefabNoInternet = Host.Obj("PopupNoInternet", null, false);
        ui.PopupConfirmIAP = Host.Obj("PopupConfirmIAP", null, false);
        go.SetActive(true);
        return ui;
    }

    /// <summary>
    /// The label starts as "old" so a fact can tell whether a translation pass rewrote it.
    /// AutoTranslate carries the key to look up.
    /// </summary>
    public static Text Label(string key, Transform parent = null)
    {
        Text t = Host.Part<Text>("Label" + key, parent);
        t.text = "old";
        t.gameObject.AddComponent<AutoTranslate>().keyTranslate = key;
        return t;
    }

    /// <summary>
    /// Activates the component's object and hands the same component back, so creation, wiring and
    /// activation can be chained in one expression.
    /// </summary>
    public static T Active<T>(T c) where T : Component
    {
        c.gameObject.SetActive(true);
        return c;
    }
}

/// <summary>Copies what the game writes to the console while it is alive.</summary>
sealed class MiscLog : IDisposable
{
    /// <summary>
    /// This field initializer runs before the constructor body redirects the console, so it
    /// captures the writer that Dispose restores.
    /// </summary>
    readonly TextWriter old = Console.Out;
    readonly StringWriter text = new StringWriter();

    /// <summary>
    /// From here until Dispose, everything written through Console goes into the StringWriter
    /// instead of the previous writer.
    /// </summary>
    public MiscLog() { Console.SetOut(text); }

    /// <summary>
    /// Returns everything captured so far. Facts read it inside the using block, before Dispose
    /// puts the old writer back.
    /// </summary>
    public string Text { get { return text.ToString(); } }

    public void Dispose() { Console.SetOut(old); }
}

/// <summary>
/// Facts grouped by feature, each standing alone: it resets the host, sets the PlayerPrefs and
/// static flags it depends on, then checks the results of one user action or a short sequence of
/// them.
/// </summary>
public class SettingsEndlessTutorialTests
{
    // ---------- Settings ----------

    [Fact]
    public void VolumeControlsStoreTheLevelsAndSetTheAudioSources()
    {
        Host.Fresh();
        MiscScene.Sound();
        BackgroudMusic music = MiscScene.Music();
        // Each control sits on an inactive object named Control under its own slider parent,
        // SliderSound or SliderMusic. Both controls exist before either is activated and stepped.
        SettingSoundMusic sound = Host.Wire(Host.Obj("Control", Host.Obj("SliderSound").transform, false).AddComponent<SettingSoundMusic>());
        SettingSoundMusic musicControl = Host.Wire(Host.Obj("Control", Host.Obj("SliderMusic").transform, false).AddComponent<SettingSoundMusic>());
        MiscScene.Active(sound);
        MiscScene.Active(musicControl);
        // One frame lets the start-up callbacks of the freshly activated controls run before the
        // slider is moved.
        EngineHost.Step();

        // Moving the sound slider to 0.4 must reach three places: the stored valeSound preference,
        // every source in the music's audios array, and the slider's fill image.
        sound.sliderSound.value = 0.4f;
        sound.SliderSound();
        Assert.Equal(0.4f, PlayerPrefs.GetFloat(GameConstan.valeSound), 3);
        Assert.All(music.audios, a => Assert.Equal(0.4f, a.volume, 3));
        Assert.Equal(0.4f, sound.fillSlierSound.fillAmount, 3);

        // Argument 1 switches sound off. It stores 0 and shows icon 1 while hiding icon 0.
        sound.On_Off_Sound(1);
        Assert.Equal(0f, PlayerPrefs.GetFloat(GameConstan.valeSound));
        Assert.True(sound._icon[1].gameObject.activeSelf);
        Assert.False(sound._icon[0].gameObject.activeSelf);

        // Music follows the same code: 1 silences the music source and stores 0, and 0 restores
        // volume 1 and stores 1.
        musicControl.On_Off_Music(1);
        Assert.Equal(0f, music.audioSouce.volume);
        Assert.Equal(0f, PlayerPrefs.GetFloat(GameConstan.valeMusic));
        musicControl.On_Off_Music(0);
        Assert.Equal(1f, music.audioSouce.volume);
        Assert.Equal(1f, PlayerPrefs.GetFloat(GameConstan.valeMusic));
    }

    [Fact]
    public void ThePauseSoundButtonTurnsTheGameMusicOffAndOn()
    {
        Host.Fresh();
        GameManage game = Host.Make<GameManage>();
        game.backgroundMusic = Host.Obj("BackgroundMusic");
        game.popupPause = Host.Obj("PopupPause", null, false);
        Image button = Host.Part<Image>("ButtonSound", game.popupPause.transform);

        // The first toggle hides the music object. The button then shows the sprite named
        // "sound-btn-on", and the second toggle reverses both, so the sprite name is always the
        // opposite of the music state.
        game.toggleMusic();
        Assert.False(game.backgroundMusic.activeSelf);
        Assert.Equal("sound-btn-on", button.sprite.name);
        game.toggleMusic();
        Assert.True(game.backgroundMusic.activeSelf);
        Assert.Equal("sound-btn-off", button.sprite.name);
    }

    /// <summary>
    /// Builds a settings controller with its three private labels set by field name and a language
    /// popup of two flags.
    /// </summary>
    static SettingControler Settings()
    {
        SettingControler settings = Host.Make<SettingControler>();
        // The label keys are the translation keys of the setting title, the language label and the
        // sound label. The label objects are parented under the settings object.
        Host.Set(settings, "txtSetting", MiscScene.Label("556", settings.transform));
        Host.Set(settings, "txtLanguage", MiscScene.Label("ui_5", settings.transform));
        Host.Set(settings, "txtSound", MiscScene.Label("ui_6", settings.transform));
        UIPopupMoreLanguage more = Host.Make<UIPopupMoreLanguage>();
        // Only two flag entries exist: index 0 is English and index 1 is Japanese. Each gets an
        // Image so the controller can swap its sprite.
        more.modelLanguage = new ModelLanguage[2];
        for (int i = 0; i < 2; i++)
        {
            more.modelLanguage[i] = Host.Part<ModelLanguage>("Flag" + i, more.transform);
            more.modelLanguage[i].gameObject.AddComponent<Image>();
            more.modelLanguage[i].language = i == 0 ? Language.EN : Language.JA;
        }
        settings.uiPoupMoreLanguage = more;
        // Wiring comes after uiPoupMoreLanguage is assigned, so the controller is wired with the
        // popup already in place.
        Host.Wire(settings, 10);
        return settings;
    }

    [Fact]
    public void ChoosingALanguageStoresItAndRewritesTheTextsOnScreen()
    {
        Host.Fresh();
        MiscScene.Sound();
        // The fact starts from English with IdCountry 0, so every text asserted later is the
        // result of the change and not of the starting state.
        LocalizationText.SetLanguage("EN");
        PlayerPrefs.SetInt("IdCountry", 0);
        SettingControler settings = MiscScene.Active(Settings());
        ResourceMapHandle mapButtons = Host.Make<ResourceMapHandle>();
        // The map's button label uses key "737". The facts below expect it to show the same word
        // as the achievements title.
        mapButtons.buttonLabels = new[] { MiscScene.Label("737", mapButtons.transform).GetComponent<AutoTranslate>() };
        MiscScene.Active(mapButtons);
        AchievementControl achievements = MiscScene.Active(Host.Wire(Host.Make<AchievementControl>()));
        DailyTaskControl daily = MiscScene.Active(Host.Wire(Host.Make<DailyTaskControl>()));
        TopBarMap topBar = MiscScene.Active(Host.Wire(Host.Make<TopBarMap>()));
        // The title and two other labels are reset to "old" just before the change, so the checks
        // below prove they were rewritten.
        Text title = (Text)Host.Get(settings, "txtSetting");
        title.text = "old";
        daily.Title.text = topBar.txtInfiniteHeart.text = "old";
        // Num_Levels 5 is what the level popup prints, in the translated form of "Level 5".
        GameSetting.Num_Levels = 5;
        // The level popup is created but not yet activated, to show that it picks up the new
        // language when it opens later.
        LevelScreen level = Host.Wire(Host.Make<LevelScreen>());

        // As the checks show, language index 6 selects Japanese: the code "JA" is stored under
        // DEFAULT_LANGUAGE, and 6 is stored under IdCountry.
        settings.ChooseLanguage(6);

        Assert.Equal("JA", PlayerPrefs.GetString("DEFAULT_LANGUAGE"));
        Assert.Equal("JA", LocalizationText.GetLanguage());
        Assert.Equal(6, PlayerPrefs.GetInt("IdCountry"));
        // The first flag in the language popup falls back to the deselected sprite. The settings
        // icon shows entry 6 of the private spriteFlag array.
        Assert.Same(settings.spriteFlagDeselected[0], settings.uiPoupMoreLanguage.modelLanguage[0].GetComponent<Image>().sprite);
        Image flag = (Image)Host.Get(settings, "iconFlag");
        Assert.Same(((Sprite[])Host.Get(settings, "spriteFlag"))[6], flag.sprite);
        Assert.Equal("設定", title.text);
        // After the rewrite, best-fit resizing is off on the translated label.
        Assert.False(title.resizeTextForBestFit);
        Assert.Equal("実績", mapButtons.buttonLabels[0].GetComponent<Text>().text);
        Assert.Equal("実績", achievements.txtAchievement.text);
        Assert.Equal("デイリー目標", daily.Title.text);
        Assert.Equal("無制限", topBar.txtInfiniteHeart.text);
        // A TranslateUtility created after the change picks up the new language when it is
        // activated, with the same no-best-fit rule.
        TranslateUtility popupLabel = Host.Make<TranslateUtility>();
        popupLabel.gameObject.AddComponent<Text>();
        popupLabel.keyTranslate = "556";
        MiscScene.Active(popupLabel);
        Assert.Equal("設定", popupLabel.GetComponent<Text>().text);
        Assert.False(popupLabel.GetComponent<Text>().resizeTextForBestFit);
        MiscScene.Active(level);
        Assert.Equal("レベル 5", level.txtLevel.text);

        // French, then English again: the open screens are rewritten; the level popup reads the new table when it opens.
        string[] Shown()
        {
            level.gameObject.SetActive(false);
            level.gameObject.SetActive(true);
            return new[] { title.text, achievements.txtAchievement.text, daily.Title.text, level.txtLevel.text };
        }
        // Index 4 gives French and index 0 returns to English. The three open screens follow each
        // change without being reopened.
        settings.ChooseLanguage(4);
        Assert.Equal(new[] { "Paramètres", "Succès", "Objectifs du jour", "Niveau 5" }, Shown());
        settings.ChooseLanguage(0);
        Assert.Equal(new[] { "Settings", "Achievements", "Daily Goals", "Level 5" }, Shown());

        // The next start: the boot reads the kept choice back, and the settings open in French.
        settings.ChooseLanguage(4);
        // After an engine reset and a new boot, the kept choice is read back, so a settings screen
        // built from scratch opens in French.
        EngineHost.Reset();
        StartTests.Boot();
        EngineHost.Step();
        MiscScene.Sound();
        Assert.Equal("Paramètres", ((Text)Host.Get(MiscScene.Active(Settings()), "txtSetting")).text);
        // The current language is static, so it is put back to English for the facts that follow.
        LocalizationText.SetLanguage("EN");
    }

    [Fact]
    public void ResetGameWipesProgressAndReturnsToTheMap()
    {
        Host.Fresh();
        // The no-internet status and the Canvas object are set up before ResetGame runs.
        MiscScene.Net(false);
        MiscScene.Sound();
        Host.Obj("Canvas");
        LocalizationText.SetLanguage("EN");
        SettingControler settings = MiscScene.Active(Settings());
        // Coins, the opened level and one level's stars are written so the wipe has something to
        // remove.
        GameConstan.AddCoin(500);
        PlayerPrefs.SetInt("Levels", 12);
        PlayerPrefs.SetInt("LevelUp3", 3);

        settings.ResetGame();

        // The scene load is not immediate, so frames are run until build index 2, the map, is
        // active. The fact allows up to three seconds.
        Assert.True(EngineHost.RunUntil(() => SceneManager.GetActiveScene().buildIndex == 2, 3f));
        Assert.Equal(0, GameConstan.GetCoin());
        // After the wipe the opened level reads 1, and the per-level key LevelUp3 is gone
        // entirely, not just set to zero.
        Assert.Equal(1, GameConstan.GetLevelOpen());
        Assert.False(PlayerPrefs.HasKey("LevelUp3"));
    }
    // ---------- Cloud sync ----------

    [Fact]
    public void ACloudRecordOfTheGameIsShownAndRestoredOnThisDeviceThenTheMapReloads()
    {
        Host.Fresh();
        GameConstan.AddCoin(1234);
        GameConstan.AddGem(56);
        GameConstan.AddStar(30);
        PlayerPrefs.SetInt("Levels", 20);
        PlayerPrefs.SetInt("LevelUnlock", 40);
        PlayerPrefs.SetInt("LevelUp5", 3);
        PlayerPrefs.SetInt(KeyUpgrade.ListAllKeyUprade[3], 4);
        PlayerPrefs.SetInt("isAlreadyRateGame", 1);
        // The record is serialised after the progress is written. PlayerPrefs are then cleared, so
        // any value found after the restore can only have come from the cloud record.
        string packed = JsonUtility.ToJson(new PlayerGameData());
        PlayerPrefs.DeleteAll();
        // The popup reads the record from this static field.
        AdsController.cloud_playerGameData = JsonUtility.FromJson<PlayerGameData>(packed);

        PopupCloudSynData popup = MiscScene.Active(Host.Wire(Host.Make<PopupCloudSynData>()));
        EngineHost.Step();
        // The popup shows the record's coins and its progress as "20/250" before anything is
        // restored.
        Assert.Equal("1234", popup.txtCoin.text);
        Assert.Equal("20/250", popup.txtProgress.text);
        // Restoring takes two steps: first the confirm, then OK.
        popup.ShowConfirm();
        popup.ClickOk();

        Assert.Equal(1234, GameConstan.GetCoin());
        Assert.Equal(56, GameConstan.GetGem());
        Assert.Equal(30, GameConstan.GetStar());
        Assert.Equal(20, GameConstan.GetLevelOpen());
        Assert.Equal(40, GameConstan.GetLevelUnlock());
        Assert.Equal(3, PlayerPrefs.GetInt("LevelUp5"));
        Assert.Equal(4, PlayerPrefs.GetInt(KeyUpgrade.ListAllKeyUprade[3]));
        Assert.Equal(1, PlayerPrefs.GetInt("isAlreadyRateGame"));
        // TutorialDay1 is 1 after the restore even though it was never written before the record
        // was made.
        Assert.Equal(1, PlayerPrefs.GetInt("TutorialDay1"));
        // The loading background appears at once, and the map scene (build index 2) is active one
        // frame later.
        Assert.True(popup.bgLoading.activeSelf);
        EngineHost.Step();
        Assert.Equal(2, SceneManager.GetActiveScene().buildIndex);
    }

    [Fact]
    public void AStoredCloudRecordIsAppliedOnlyWhenItIsFurtherAhead()
    {
        Host.Fresh();
        GameConstan.AddCoin(900);
        PlayerPrefs.SetInt("Levels", 20);
        // Saves a record of level 20 and 900 coins.
        PlayerGameData.SaveData(new PlayerGameData());

        // Local progress then moves ahead to level 25, with 900 - 800 = 100 coins. LoadSave keeps
        // the local values because the record is behind.
        PlayerPrefs.SetInt("Levels", 25);
        GameConstan.AddCoin(-800);
        PlayerGameData.LoadSave();
        Assert.Equal(25, GameConstan.GetLevelOpen());
        Assert.Equal(100, GameConstan.GetCoin());

        // With PlayerPrefs wiped, the stored record is further ahead, so LoadSave brings back
        // level 20 and 900 coins.
        PlayerPrefs.DeleteAll();
        PlayerGameData.LoadSave();
        Assert.Equal(20, GameConstan.GetLevelOpen());
        Assert.Equal(900, GameConstan.GetCoin());
    }

    [Fact]
    public void WithNobodySignedInCloudSyncTakesTheGamesNoConnectionPath()
    {
        Host.Fresh();
        MiscScene.Sound();
        UIMapHandle map = MiscScene.MapUI();
        LocalizationText.SetLanguage("EN");
        SettingControler settings = MiscScene.Active(Settings());

        // Offline, the cloud button instantiates the no-internet popup under the map canvas.
        MiscScene.Net(false);
        settings.ClickDataCloud();
        Assert.NotNull(map.canvasParent.transform.Find("PopupNoInternet(Clone)"));

        MiscScene.Net(true);
        // Online, isDataOnCloud is set to -1 first so the change to 0 shows the click ran. The
        // canvas still has one child, the earlier no-internet copy, so no new popup was added.
        AdsController.isDataOnCloud = -1;
        settings.ClickDataCloud();
        Assert.Equal(0, AdsController.isDataOnCloud);
        Assert.Equal(1, map.canvasParent.transform.childCount);

        // Pressing OK on the no-data popup leaves it alive after a frame and writes no
        // keyUpCloudSyn key.
        PopupCloudSynNull none = MiscScene.Active(Host.Make<PopupCloudSynNull>());
        none.ClickOk();
        EngineHost.Step();
        Assert.True(none != null);
        Assert.False(PlayerPrefs.HasKey("keyUpCloudSyn"));
        MiscScene.Net(false);
    }

    // ---------- Facebook ----------

    [Fact]
    public void AFacebookLogInIsCancelledAndGivesNoReward()
    {
        Host.Fresh();
        MiscScene.Net(true);
        PopupFaceBook popup = Host.Wire(Host.Make<PopupFaceBook>());
        // The reward effect is hidden before the popup is activated, so the later check shows the
        // click did not turn it on.
        popup.uiEffectHandle.gameObject.SetActive(false);
        MiscScene.Active(popup);
        // The click leaves the label at "Connect". No FB reward key is written and the coins stay
        // at 0.
        popup.ClickButton();
        Assert.Equal("Connect", popup.txtConnect.text);
        Assert.False(PlayerPrefs.HasKey("isReward5GemFB"));
        Assert.False(popup.uiEffectHandle.gameObject.activeSelf);
        Assert.Equal(0, GameConstan.GetCoin());
        MiscScene.Net(false);
    }

    [Fact]
    public void TheFacebookRewardGivesItsCoinsOnce()
    {
        Host.Fresh();
        MiscScene.Sound();
        RewardLoginFB reward = MiscScene.Active(Host.Make<RewardLoginFB>());
        // Three frames pass before the checks. The reward pays 1000 coins, and the stop-time boost
        // count is expected as 3 + 3.
        EngineHost.RunFrames(3);
        Assert.Equal(1000, GameConstan.GetCoin());
        Assert.Equal(3 + 3, GameConstan.GetNumberBoostStopTime());
        // Closing destroys the popup one frame later. Unity's overloaded null check then reports
        // it as null, and the coins are not paid again.
        reward.ClosePopup();
        EngineHost.Step();
        Assert.True(reward == null);
        Assert.Equal(1000, GameConstan.GetCoin());
    }


    [Fact]
    public void TheLeaderboardCacheIsWrittenInsideTheGamesFolderAndReadBack()
    {
        Host.Fresh();
        FacebookManager board = Host.Make<FacebookManager>();
        // The private friend and avatar lists are filled by field name: one friend and one 4 by 4
        // texture.
        Host.Set(board, "fbList", new System.Collections.Generic.List<object> { "friend" });
        Host.Set(board, "fbListAvatar", new System.Collections.Generic.List<Texture2D> { new Texture2D(4, 4) });
        // The cache is written under Application.persistentDataPath as facebookdata.fb plus
        // ava0.png for the avatar at index 0.
        board.cacheFB();
        Assert.True(File.Exists(Path.Combine(Application.persistentDataPath, "facebookdata.fb")));
        Assert.True(File.Exists(Path.Combine(Application.persistentDataPath, "ava0.png")));

        FacebookManager again = Host.Make<FacebookManager>();
        // A second, fresh manager loads the cache. The single avatar read back must be the
        // 4-pixel-wide texture.
        again.loadCacheFB();
        Assert.Equal(4, ((System.Collections.Generic.List<Texture2D>)Host.Get(again, "fbListAvatar")).Single().width);
    }

    // ---------- Rating ----------

    [Fact]
    public void RatingOpensThePopupWhichSendsThePlayerToTheStoreAndRewardsOnce()
    {
        Host.Fresh();
        MiscScene.Net(true);
        MiscScene.Sound();
        GameObject canvas = Host.Obj("Canvas");
        // MapController is wired and not activated. SendRate alone instantiates the Rating popup
        // under the Canvas.
        MapController map = Host.Wire(Host.Make<MapController>(), 9);

        map.SendRate();
        Assert.NotNull(canvas.transform.Find("Rating(Clone)"));

        RatingPopup popup = Host.Make<RatingPopup>();
        ButtonRate button = Host.Part<ButtonRate>("ButtonRate", popup.transform);
        MiscScene.Active(popup);
        // After one frame, an activated rating popup has added 5 gems.
        EngineHost.Step();
        Assert.Equal(5, GameConstan.GetGem());
        // The reported operating system is set to an Android string, so the rate button opens the
        // Android store page. The engine host logs that URL to the console, and MiscLog captures
        // it.
        EngineHost.SetOperatingSystem("Android OS 9 / API-28");
        using (MiscLog log = new MiscLog())
        {
            button.SendRate();
            Assert.Contains("[Application] OpenURL https://play.google.com/store/apps/details", log.Text);
        }
        // The operating system override is cleared so later facts see the default platform.
        EngineHost.SetOperatingSystem(null);
        // After rating, isAlreadyRateGame is 1 and the rate button is hidden.
        Assert.Equal(1, PlayerPrefs.GetInt("isAlreadyRateGame"));
        Assert.False(button.gameObject.activeSelf);
        popup.closeRate();

        // A second popup opened after rating leaves the gem count at 5, so the gem reward is paid
        // only once.
        MiscScene.Active(Host.Make<RatingPopup>());
        EngineHost.Step();
        Assert.Equal(5, GameConstan.GetGem());
        MiscScene.Net(false);
    }

    [Fact]
    public void TheRatedRewardPaysAThousandCoinsAndCloses()
    {
        Host.Fresh();
        MiscScene.Sound();
        RewardRating reward = MiscScene.Active(Host.Make<RewardRating>());
        // OK pays 1000 coins, and the popup is destroyed by the next frame.
        reward.ButtonOk();
        EngineHost.Step();
        Assert.Equal(1000, GameConstan.GetCoin());
        Assert.True(reward == null);
    }

    [Fact]
    public void TheRatingIsAskedAtTheCountedEndsOnlyOnlineAndUntilRated()
    {
        Host.Fresh();
        // With these counters (3, 5, 5, 4) and CanRate_ set to YES, the checks below pin down
        // which counts ask for a rating.
        MenuController.RateCounter1 = 3;
        MenuController.RateCounter2 = 5;
        MenuController.AdsCounter = 5;
        MenuController.SPCounter = 4;
        PlayerPrefs.SetString("CanRate_", "YES");
        GameManage game = Host.Make<GameManage>();

        MiscScene.Net(false);
        // Offline, even count 3, which asks when online, sets no request.
        game.showRateCouter(3, 0, 0);
        Assert.False(game.hasRate);

        MiscScene.Net(true);
        // Online, counts 1, 4, 7 and 10 never ask.
        foreach (int n in new[] { 1, 4, 7, 10 })
        {
            game.showRateCouter(n, 0, 0);
            Assert.False(game.hasRate);
        }
        // Counts 3, 6, 11 and 16 each ask. hasRate stays set once raised, so it is cleared before
        // each call.
        foreach (int n in new[] { 3, 6, 11, 16 })
        {
            game.hasRate = false;
            game.showRateCouter(n, 0, 0);
            Assert.True(game.hasRate);
        }

        game.hasRate = false;
        // Once the game is marked as rated, count 6 no longer asks.
        PlayerPrefs.SetInt("isAlreadyRateGame", 1);
        game.showRateCouter(6, 0, 0);
        Assert.False(game.hasRate);
        MiscScene.Net(false);
    }
    // ---------- Endless ----------

    static EndlessMapControl EndlessMap()
    {
        // Resets the static endless state and prices: 149 gems to unlock, 499 coins to unlock, and
        // 199 gems per ticket, as the arithmetic in the facts below confirms.
        SupportEndless.StateEndless = State_Endless.Normal;
        SupportEndless.PriceUnlock = 149;
        SupportEndless.PriceCoinUnlock = 499;
        SupportEndless.priceBuyX1 = 199;
        SupportEndless.isTutorial = false;
        // The goal popup is wired and handed to the map before the map is wired and activated.
        PopupGoalEndless popup = Host.Wire(Host.Make<PopupGoalEndless>(), 9);
        EndlessMapControl map = Host.Make<EndlessMapControl>();
        map.popupGoalEndless = popup;
        return MiscScene.Active(Host.Wire(map, 9));
    }

    static void BurgerDone()
    {
        // Opens level 16 and gives levels 1 to 15 two stars each. With this progress, the first
        // endless button is shown.
        PlayerPrefs.SetInt("Levels", 16);
        for (int i = 1; i <= 15; i++) PlayerPrefs.SetInt("LevelUp" + i, 2);
    }

    [Fact]
    public void EndlessIsUnlockedForGemsThenATicketOpensTheRestaurantsEndlessScene()
    {
        Host.Fresh();
        MiscScene.Sound();
        BurgerDone();
        GameConstan.AddGem(200);
        EndlessMapControl map = EndlessMap();
        PopupGoalEndless popup = map.popupGoalEndless;

        // The first endless button is visible, and clicking it opens the goal popup in its locked
        // state.
        Assert.True(map.listBtnEndless[0].gameObject.activeSelf);
        map.listBtnEndless[0].onClick.Invoke();
        Assert.True(popup.gameObject.activeSelf);
        Assert.False(popup.isUnlock);

        // The first Play unlocks for 149 gems (200 - 149 = 51) and shows three tickets. The scene
        // does not change, because this click only unlocks.
        popup.btnPlay.onClick.Invoke();
        Assert.Equal(51, GameConstan.GetGem());
        Assert.True(popup.isUnlock);
        Assert.Equal("x3", popup.txtNumTicket.text);
        EngineHost.Step();
        Assert.NotEqual(3, SceneManager.GetActiveScene().buildIndex);

        // The second Play spends one ticket (3 to 2), sets the endless flags with CUS_NUM 1000000,
        // and loads scene 3 after a frame.
        popup.btnPlay.onClick.Invoke();
        Assert.Equal(2, SupportEndless.GetTicketEndless());
        Assert.True(GameSetting.isEndlessLv);
        Assert.Equal(1000000, GameSetting.CUS_NUM);
        EngineHost.Step();
        Assert.Equal(3, SceneManager.GetActiveScene().buildIndex);
        // isEndlessLv is static, so it is cleared for later facts.
        GameSetting.isEndlessLv = false;
    }

    [Fact]
    public void EndlessUnlockAndPlayRefuseWhatThePlayerCannotPay()
    {
        Host.Fresh();
        MiscScene.Sound();
        UIMapHandle ui = MiscScene.MapUI();
        // A ConfirmPopupIAP is wired on the confirm template, so a copy of it can be made under
        // the canvas when a purchase fails.
        Host.Wire(ui.PopupConfirmIAP.AddComponent<ConfirmPopupIAP>());
        BurgerDone();
        EndlessMapControl map = EndlessMap();
        // With the gem price at 0 and no gems held, the unlock below is charged in coins at 499.
        SupportEndless.PriceUnlock = 0;
        PopupGoalEndless popup = map.popupGoalEndless;
        map.listBtnEndless[0].onClick.Invoke();

        // 400 coins is less than 499: the coin popup opens and nothing is spent or unlocked.
        GameConstan.AddCoin(400);
        popup.btnPlay.onClick.Invoke();
        Assert.True(((GameObject)Host.Get(popup, "popupCoin")).activeSelf);
        Assert.Equal(400, GameConstan.GetCoin());
        Assert.False(SupportEndless.CheckUnlockEndless(0));

        // At 500 coins the unlock goes through and leaves 500 - 499 = 1.
        GameConstan.AddCoin(100);
        popup.btnPlay.onClick.Invoke();
        Assert.Equal(1, GameConstan.GetCoin());
        Assert.True(SupportEndless.CheckUnlockEndless(0));

        // With no tickets, Play opens the need-ticket popup. It neither sets the endless flag nor
        // changes the scene.
        SupportEndless.SetTicketEndless(0);
        popup.btnPlay.onClick.Invoke();
        Assert.True(((GameObject)Host.Get(popup, "popupNeedTicket")).activeSelf);
        Assert.False(GameSetting.isEndlessLv);
        EngineHost.Step();
        Assert.NotEqual(3, SceneManager.GetActiveScene().buildIndex);

        // Without gems, buying a ticket adds none and instantiates the IAP confirm popup under the
        // canvas.
        popup.BuyTicket();
        Assert.Equal(0, SupportEndless.GetTicketEndless());
        Assert.NotNull(ui.canvasParent.transform.Find("PopupConfirmIAP(Clone)"));
        // With 250 gems, one ticket is bought for 199, leaving 51.
        GameConstan.AddGem(250);
        popup.BuyTicket();
        Assert.Equal(1, SupportEndless.GetTicketEndless());
        Assert.Equal(51, GameConstan.GetGem());
    }

    [Fact]
    public void AnEndlessRunTakesItsStagesFromTheDatabaseKeepsTheBestScoreAndPaysTheStageReward()
    {
        Host.Fresh();
        MiscScene.Sound();
        MiscScene.Music();
        GameSetting.isEndlessLv = true;
        // These static fields set up a fresh endless run in restaurant 0 with no tutorial.
        GameSetting.isFinish = 1;
        GameSetting.Current_Coins = 0;
        GameSetting.PercentTotalCoin = 0;
        SupportEndless.indexRestaurant = 0;
        TutorialVipEndless.isTutorial = false;
        // The run looks up these singletons through static instance fields, so they are assigned
        // before the manager is activated.
        GameManage.instance = Host.Make<GameManage>();
        TopBar top = Host.Wire(Host.Make<TopBar>());
        TopBar.instance = top;
        UIDecorateControl decorate = Host.Make<UIDecorateControl>();
        decorate.boxDecorateFull = Host.Wire(Host.Make<UIEffectHandle>());
        UIDecorateControl.instace = decorate;
        FinishEndless finish = Host.Wire(Host.Make<FinishEndless>());
        EndlessManager manager = Host.Make<EndlessManager>();
        // The finish popup goes into the manager's private popupFinish field by name.
        Host.Set(manager, "popupFinish", finish.gameObject);
        MiscScene.Active(Host.Wire(manager));
        EngineHost.Step();

        // After the first frame, the stage-0 values are in place: goal 100, 30 seconds per
        // customer, burn time 6, and the top bar shows "100".
        Assert.Equal(100, SupportEndless.GoalEndless);
        Assert.Equal(30, GameSetting.TIME_CUS);
        Assert.Equal(6f, GameConstan.TimeBurnItem);
        Assert.Equal("100", ((Text)Host.Get(top, "txtGoalEndless")).text);

        // 120 coins passes goal 100, so stage 1 starts with goal 250. 260 coins passes 250, so
        // stage 2 starts with goal 450. The best score becomes 260.
        GameSetting.Current_Coins = 120;
        top.updateProgressCoin();
        Assert.Equal(1, SupportEndless.LevelEndless);
        Assert.Equal(250, SupportEndless.GoalEndless);
        GameSetting.Current_Coins = 260;
        top.updateProgressCoin();
        Assert.Equal(2, SupportEndless.LevelEndless);
        Assert.Equal(450, SupportEndless.GoalEndless);
        Assert.Equal(260, SupportEndless.GetHightScoreEndless());

        // Half a second after the finish popup opens, it shows the best score of 260 and has paid
        // the stage reward of 200 coins and 1 gem. No unclaimed stage key is left behind.
        manager.ShowPopupFinish();
        EngineHost.RunSeconds(0.5f);
        Assert.Equal("260", ((Text)Host.Get(finish, "txtHightScore")).text);
        Assert.Equal(200, GameConstan.GetCoin());
        Assert.Equal(1, GameConstan.GetGem());
        Assert.False(PlayerPrefs.HasKey("KEY_LEVEL_ENDLESS"));

        // "Great" loads the map (build index 2) and changes neither the best score nor the coins.
        finish.ClickGreat();
        EngineHost.Step();
        Assert.Equal(2, SceneManager.GetActiveScene().buildIndex);
        Assert.Equal(260, SupportEndless.GetHightScoreEndless());
        Assert.Equal(200, GameConstan.GetCoin());
        GameSetting.isEndlessLv = false;
    }

    [Fact]
    public void AnEndlessRunsBestScoreIsTheScoreShownWithItsBonus()
    {
        Host.Fresh();
        MiscScene.Sound();
        MiscScene.Music();
        // 200 coins with a 10 percent bonus makes a score of 220. That shown figure is also stored
        // as the best score.
        GameSetting.Current_Coins = 200;
        GameSetting.PercentTotalCoin = 10;
        SupportEndless.indexRestaurant = 0;
        SupportEndless.LevelEndless = 0;
        TutorialVipEndless.isTutorial = false;
        FinishEndless finish = MiscScene.Active(Host.Wire(Host.Make<FinishEndless>()));
        EngineHost.Step();
        // The bonus percentage is static, so it is cleared after the frame that used it.
        GameSetting.PercentTotalCoin = 0;

        Assert.Equal("220", ((Text)Host.Get(finish, "txtScore")).text);
        Assert.Equal("220", ((Text)Host.Get(finish, "txtHightScore")).text);
        Assert.Equal(220, SupportEndless.GetHightScoreEndless());
    }

    [Fact]
    public void LeavingALostEndlessRunBanksItsCoinsAndReturnsToTheMap()
    {
        Host.Fresh();
        MiscScene.Music();
        GameSetting.Current_Coins = 350;
        GameSetting.numCusDone = 10;
        // Activating the lost popup stops game time (timeScale 0).
        GameLost.erroEndless = 0;
        GameLostEndless lost = MiscScene.Active(Host.Wire(Host.Make<GameLostEndless>()));
        Host.Obj("Canvas");
        Assert.Equal(0f, Time.timeScale);

        // Going back banks the run's 350 coins and stores LostEndlessLV as 1. The map loads within
        // two seconds with timeScale back at 1.
        lost.ButtonBackMap();
        Assert.Equal(350, GameConstan.GetCoin());
        Assert.Equal(1, PlayerPrefs.GetInt("LostEndlessLV"));
        Assert.True(EngineHost.RunUntil(() => SceneManager.GetActiveScene().buildIndex == 2, 2f));
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void TheMapPaysTheRewardOfAnEndlessStageLeftUnclaimed()
    {
        Host.Fresh();
        MiscScene.Sound();
        BurgerDone();
        // Endless is open with stage 3 of restaurant 0 left unclaimed.
        PlayerPrefs.SetInt("KEY_OPEN_ENDLESS", 1);
        PlayerPrefs.SetInt("KEY_LEVEL_ENDLESS", 3);
        PlayerPrefs.SetInt("KEY_INDEX_RESTAURANT", 0);
        EndlessMapControl map = EndlessMap();
        RewardEndlessMap reward = Host.Wire(Host.Make<RewardEndlessMap>());
        map.popupRewardEndless = reward.gameObject;
        LoadData data = Host.Wire(Host.Make<LoadData>());
        // CheckTutorial reaches the map through the static LoadData.instance, so it is assigned
        // before the call.
        LoadData.instance = data;

        data.CheckTutorial();
        Assert.True(reward.gameObject.activeSelf);
        // Half a second passes before OK. OK pays 300 coins, 2 gems and one stop-time boost
        // (expected as 3 + 1), then deletes the unclaimed key.
        EngineHost.RunSeconds(0.5f);
        reward.ClickBtnOke();
        Assert.Equal(300, GameConstan.GetCoin());
        Assert.Equal(2, GameConstan.GetGem());
        Assert.Equal(3 + 1, GameConstan.GetNumberBoostStopTime());
        Assert.False(PlayerPrefs.HasKey("KEY_LEVEL_ENDLESS"));
    }
    // ---------- Tutorials ----------

    static TutorialController LevelTutorial()
    {
        // Builds a game manager with one pan, one dish and an inactive coke object, publishes it
        // as the static instance, and activates a tutorial controller wired with 29 steps.
        GameManage game = Host.Make<GameManage>();
        game.Round_Pan = new[] { Host.Obj("Pan") };
        game.ListDish_Bugger = new[] { Host.Obj("Dish") };
        game.Coke1 = Host.Obj("Coke", null, false);
        GameManage.instance = game;
        return MiscScene.Active(Host.Wire(Host.Make<TutorialController>(), 29));
    }

    [Fact]
    public void TheFirstDayTutorialRunsOnLevelOneUntilFinishedAndThenNeverAgain()
    {
        Host.Fresh();
        // On level 1 the first-day tutorial starts at step 10. Only that one step object is
        // active.
        GameSetting.Num_Levels = 1;
        TutorialController tutorial = LevelTutorial();
        EngineHost.Step();
        Assert.True(TutorialController.isTutorial);
        Assert.Equal(10, TutorialController.CurrentStep);
        Assert.True(tutorial.Tutorial[10].activeSelf);
        Assert.Single(tutorial.Tutorial, t => t.activeSelf);

        // SetStep shows the new step and hides the previous one.
        tutorial.SetStep(13);
        Assert.True(tutorial.Tutorial[13].activeSelf);
        Assert.False(tutorial.Tutorial[10].activeSelf);
        // Finishing clears the flag, hides the controller and stores TutorialDay1 as 1.
        tutorial.FinishTutorialDay1();
        Assert.False(TutorialController.isTutorial);
        Assert.False(tutorial.gameObject.activeSelf);
        Assert.Equal(1, PlayerPrefs.GetInt("TutorialDay1"));

        // The second run depends on that stored key surviving EngineHost.Reset. With it present,
        // the tutorial stays off and hidden.
        EngineHost.Reset();
        TutorialController again = LevelTutorial();
        EngineHost.Step();
        Assert.False(TutorialController.isTutorial);
        Assert.False(again.gameObject.activeSelf);
    }

    static LoadData MapData(int levels)
    {
        LoadData data = Host.Make<LoadData>();
        // Creates one level button per level, named Level1 to LevelN, then wires the loader after
        // its Drag_Level array is filled.
        data.Drag_Level = Enumerable.Range(0, levels).Select(i => Host.Wire(Host.Make<DragSelectLevel>("Level" + (i + 1)), 3)).ToArray();
        Host.Wire(data, 3);
        LoadData.instance = data;
        return data;
    }

    [Fact]
    public void TheMapsEndlessTutorialShowsOnceTheBurgerIsDoneAndNotAfterItWasFollowed()
    {
        Host.Fresh();
        MiscScene.Sound();
        // Two other map tutorial keys are set to 1 before CheckTutorial. With them set, step 41 is
        // the hint shown.
        GameSetting.deleteTutorialMap = false;
        BurgerDone();
        PlayerPrefs.SetInt("TutorialConnectFB", 1);
        PlayerPrefs.SetInt("TutorialLevel8", 1);
        // 200 gems is enough to pay the 149-gem unlock that the tutorial's Play click triggers.
        GameConstan.AddGem(200);
        EndlessMapControl map = EndlessMap();
        TutorialMap hints = MiscScene.Active(Host.Wire(Host.Make<TutorialMap>(), 42));
        LoadData data = MapData(1);

        data.CheckTutorial();
        Assert.Equal(41, TutorialMap.currentStep);
        Assert.True(hints.Tutorial[41].activeSelf);

        // Following the hint opens the goal popup, hides step 41 and sets
        // SupportEndless.isTutorial. CheckTutorial does not bring the hint back while that flag is
        // set.
        map.ClickEndlessTutorial();
        Assert.True(map.popupGoalEndless.gameObject.activeSelf);
        Assert.False(hints.Tutorial[41].activeSelf);
        Assert.True(SupportEndless.isTutorial);
        data.CheckTutorial();
        Assert.False(hints.Tutorial[41].activeSelf);

        // Play unlocks restaurant 0, and closing the popup clears the tutorial flag. From then on
        // the hint stays hidden and KEY_OPEN_ENDLESS holds 1.
        map.popupGoalEndless.btnPlay.onClick.Invoke();
        Assert.True(SupportEndless.CheckUnlockEndless(0));
        map.popupGoalEndless.ClosePopup();
        Assert.False(SupportEndless.isTutorial);
        data.CheckTutorial();
        Assert.False(hints.Tutorial[41].activeSelf);
        Assert.Equal(1, PlayerPrefs.GetInt(SupportEndless.KEY_OPEN_ENDLESS));
    }

    [Fact]
    public void FinishingATutorialStoresItsKeyAndHidesIt()
    {
        Host.Fresh();
        // The endless tutorial is wired with three steps and starts at step 0 after a frame.
        TutorialEndless endless = MiscScene.Active(Host.Wire(Host.Make<TutorialEndless>(), 3));
        EngineHost.Step();
        Assert.True(TutorialEndless.isTutorial);
        Assert.True(endless.Tutorial[0].activeSelf);
        endless.SetStep(1);
        Assert.True(endless.Tutorial[1].activeSelf);
        Assert.False(endless.Tutorial[0].activeSelf);
        // The key passed to FinishTutorial is the one stored as 1.
        endless.FinishTutorial("TutorialEndless");
        Assert.False(TutorialEndless.isTutorial);
        Assert.False(endless.gameObject.activeSelf);
        Assert.Equal(1, PlayerPrefs.GetInt("TutorialEndless"));

        // The customer tutorial is finished from a paused state. Finishing it switches the game
        // state to playing and stores TutorialCustomer.
        GameSetting._gameState = GameSetting.GameState.isPause;
        TutorialCustomer.isTutorial = true;
        TutorialCustomer customer = MiscScene.Active(Host.Make<TutorialCustomer>());
        customer.FinishTutorial();
        Assert.Equal(GameSetting.GameState.isPlaying, GameSetting._gameState);
        Assert.False(TutorialCustomer.isTutorial);
        Assert.Equal(1, PlayerPrefs.GetInt("TutorialCustomer"));

        // The bonus tutorial's flag is raised by SetStep(0) and cleared by finishing, which also
        // stores its key.
        TutorialBonus bonus = MiscScene.Active(Host.Wire(Host.Make<TutorialBonus>(), 4));
        bonus.SetStep(0);
        Assert.True(TutorialBonus.isTutorialBonus);
        bonus.FinishTutorialBonus();
        Assert.False(TutorialBonus.isTutorialBonus);
        Assert.Equal(1, PlayerPrefs.GetInt(TutorialBonus.keyTutorialBonus));

        // Finishing the IAP tutorial stores TutorialIAP and destroys the object by the next frame.
        TutorialIAP iap = MiscScene.Active(Host.Make<TutorialIAP>());
        iap.FinishTutorialIAP();
        EngineHost.Step();
        Assert.True(iap == null);
        Assert.Equal(1, PlayerPrefs.GetInt("TutorialIAP"));
    }

    // ---------- What's new, quit, tester ----------

    [Fact]
    public void WhatsNewOpensTheStoreAndTheMapStopsOfferingItForThisVersion()
    {
        Host.Fresh();
        MiscScene.Sound();
        // The what's-new button depends on the static isWhatNewShow flag and on the Version
        // preference, here "2.1".
        GameConstan.isWhatNewShow = true;
        PlayerPrefs.SetString("Version", "2.1");
        MapController map = MiscScene.Active(Host.Wire(Host.Make<MapController>(), 9));
        GameObject button = (GameObject)Host.Get(map, "btnWhatNew");
        map.CheckWhatNew();
        Assert.True(button.activeSelf);

        WhatNew popup = MiscScene.Active(Host.Wire(Host.Make<WhatNew>()));
        using (MiscLog log = new MiscLog())
        {
            // OK opens the store page with the app id, as logged through MiscLog, and hides the
            // map's button at once. The popup itself hides within a second.
            popup.ClickOK(1);
            Assert.Contains("[Application] OpenURL https://play.google.com/store/apps/details?id=", log.Text);
        }
        Assert.False(button.activeSelf);
        EngineHost.RunSeconds(1f);
        Assert.False(popup.gameObject.activeSelf);

        // For the same version the button stays hidden. Changing Version to "2.2" shows it again.
        map.CheckWhatNew();
        Assert.False(button.activeSelf);
        PlayerPrefs.SetString("Version", "2.2");
        map.CheckWhatNew();
        Assert.True(button.activeSelf);
        GameConstan.isWhatNewShow = false;
    }

    [Fact]
    public void TheQuitDialogQuitsOnYesAndOnNoClosesAndRestoresTheSound()
    {
        Host.Fresh();
        MiscScene.Sound();
        UIPauseHandle dialog = MiscScene.Active(Host.Wire(Host.Make<UIPauseHandle>()));
        EngineHost.Step();
        // After one frame, the open quit dialog has muted the global AudioListener.
        Assert.Equal(0f, AudioListener.volume);

        // No closes the dialog, which is destroyed within a second, restores volume 1 and requests
        // no quit.
        dialog.btnNo.onClick.Invoke();
        EngineHost.RunSeconds(1f);
        Assert.True(dialog == null);
        Assert.Equal(1f, AudioListener.volume);
        Assert.False(EngineHost.QuitRequested);

        UIPauseHandle again = MiscScene.Active(Host.Wire(Host.Make<UIPauseHandle>()));
        EngineHost.Step();
        // Yes on a second dialog sets the host's quit request.
        again.btnYes.onClick.Invoke();
        Assert.True(EngineHost.QuitRequested);
    }

    [Fact]
    public void TheTesterPanelStaysHiddenUnlessTheRemoteSettingsListThisDevice()
    {
        Host.Fresh();
        GameSetting.isTester = false;
        // The remote settings text comes from the Raw/KBAndroid resource and is stored under
        // KEY_CONTENT_PLIST, where the menu reads it.
        string plist = Resources.Load<TextAsset>("Raw/KBAndroid").text;
        PlayerPrefs.SetString("KEY_CONTENT_PLIST", plist);
        PlayerPrefs.SetString("TestModeBuild", "5");
        PlayerPrefs.SetString("TestModeVersion", Application.version);
        MenuController menu = Host.Wire(Host.Make<MenuController>());
        // Before this device is listed, the player is not a tester and the tester button stays
        // hidden.
        menu.CheckTester();
        Assert.False(menu.testButton.activeSelf);
        Assert.False(GameSetting.isTester);

        // The empty DeviceIdTester string is replaced with a semicolon-separated list that
        // includes this device. Replace only takes effect if the resource holds that exact key,
        // newline, tab and empty string sequence.
        PlayerPrefs.SetString("KEY_CONTENT_PLIST", plist.Replace("<key>DeviceIdTester</key>\n\t<string></string>",
            "<key>DeviceIdTester</key>\n\t<string>other;" + SystemInfo.deviceUniqueIdentifier + "</string>"));
        // A listed device becomes a tester. The button appears only when TestModeBuild is "5", as
        // the build and version checks here show, and stays hidden when it is "0".
        PlayerPrefs.SetString("TestModeBuild", "0");
        menu.CheckTester();
        Assert.True(GameSetting.isTester);
        Assert.False(menu.testButton.activeSelf);
        PlayerPrefs.SetString("TestModeBuild", "5");
        menu.CheckTester();
        Assert.True(menu.testButton.activeSelf);
        GameSetting.isTester = false;
    }

    [Fact]
    public void TheTesterButtonsUnlockLevelsResetStarsDropTheMapTutorialsAndAddCards()
    {
        Host.Fresh();
        GameSetting.unlock_aLl_level = false;
        GameSetting.deleteTutorialMap = false;
        PlayerPrefs.SetInt("Levels", 3);
        PlayerPrefs.SetInt("LevelUp1", 3);
        MenuController menu = Host.Wire(Host.Make<MenuController>());
        // The map has 250 level buttons, and MapController.instance has one star lock that needs
        // 17 cards.
        LoadData data = MapData(250);
        MapController map = Host.Make<MapController>();
        map.starUnlock = new[] { Host.Wire(Host.Make<UnlockLevel>()) };
        map.starUnlock[0].numStardUnlock = 17;
        MapController.instance = map;

        // Starting from false, two clicks leave unlock-all on, and the button label reads "Unlock
        // All Level".
        menu.ClickUnlock();
        menu.ClickUnlock();
        Assert.True(GameSetting.unlock_aLl_level);
        Assert.Equal("Unlock All Level", menu.nameBtnUnlockAll.text);

        // Resetting levels zeroes LevelUp1, puts level 1's button back to idClass 1 and hides its
        // third star.
        menu.ClickResetLv();
        Assert.Equal(0, PlayerPrefs.GetInt("LevelUp1"));
        Assert.Equal(1, data.Drag_Level[0].idClass);
        Assert.False(data.Drag_Level[0].star[2].activeSelf);

        // Dropping the map tutorials sets the unlocked level to 250, one for each level button,
        // and shows the last one. A second click turns the flag off again.
        menu.ClickDeleteTutorialMap();
        Assert.True(GameSetting.deleteTutorialMap);
        Assert.Equal(250, GameConstan.GetLevelUnlock());
        Assert.True(data.Drag_Level[249].gameObject.activeSelf);
        menu.ClickDeleteTutorialMap();
        Assert.False(GameSetting.deleteTutorialMap);

        // Adding cards raises the star count to 10, and the lock's label reads "10/17".
        menu.Add10Card();
        Assert.Equal(10, GameConstan.GetStar());
        Assert.Equal("10/17", map.starUnlock[0].txtCard.text);
        GameSetting.unlock_aLl_level = false;
    }
}
