using System;
using System.Collections;
using System.IO;
using UnityEngine;

/// <summary>
/// Downloads and loads the restaurant asset packs, in order: 1 cake shop (also used by sushi and
/// pizza), 2 mexican, 3 donut, 4 subway, 5 seafood, 6 ice cream. PlayerPrefs "keyDownloadAsset"
/// counts the packs already fetched; a fetched pack is kept in persistentDataPath and loaded into
/// GameSetting.bundle* when the map starts. isRead* tells that a pack's load was tried (the map
/// fetches the pack again when that left its bundle empty). While a pack downloads, indexDownload
/// is its number and the map's progress bar shows MapController.processDownloadAsset.
/// </summary>
public class DownloadAsset : Singleton<DownloadAsset>
{
    const string KEY_COUNT = "keyDownloadAsset";
    const int PACK_COUNT = 6;
    /// <summary>Where the packs are published (the same storage as the boot scene's downloads).</summary>
    const string URL_FORMAT = "https://storage.studio.example/o/Android%2F{0}?alt=media&token=YOUR_DOWNLOAD_TOKEN";

    static readonly string[] packFiles = { "cakeshop.unity3d", "mexican.unity3d", "donut.unity3d", "subway.unity3d", "seafood.unity3d", "cream.unity3d" };

    public static bool isDownloading;
    /// <summary>Set by the map on its first visit of the session, which starts the check.</summary>
    public static bool isInMap;
    public static bool isReadCakeShop, isReadMexican, isReadDonut, isReadSubway, isReadSeafood, isReadCream;

    /// <summary>The pack (1..6) being loaded or downloaded, 0 when idle.</summary>
    public int indexDownload;

    public static DownloadAsset instance
    {
        get { return Instance; }
    }

    protected override void Awake()
    {
        base.Awake();
        DontDestroyOnLoad(gameObject);
    }

    /// <summary>Loads the packs already fetched and downloads the next missing one.</summary>
    public void CheckDownloadAsset()
    {
        if (isDownloading)
        {
            return;
        }
        StartCoroutine(OnCheckPacks());
    }

    IEnumerator OnCheckPacks()
    {
        isDownloading = true;
        for (int pack = 1; pack <= PACK_COUNT; pack++)
        {
            if (GetBundle(pack) != null)
            {
                continue;
            }
            indexDownload = pack;
            int fetched = PlayerPrefs.GetInt(KEY_COUNT, 0);
            string path = Path.Combine(Application.persistentDataPath, packFiles[pack - 1]);
            if (pack <= fetched)
            {
                yield return LoadPack(pack, path);
                continue;
            }
            if (pack > fetched + 1)
            {
                break;
            }
            SetProgress(0);
            WWW www = new WWW(string.Format(URL_FORMAT, packFiles[pack - 1]));
            while (!www.isDone)
            {
                SetProgress((int)(www.progress * 100));
                yield return null;
            }
            if (!string.IsNullOrEmpty(www.error))
            {
                Debug.LogWarning("DownloadAsset: pack " + pack + " could not be downloaded: " + www.error);
                www.Dispose();
                break;
            }
            try
            {
                File.WriteAllBytes(path, www.bytes);
            }
            catch (Exception e)
            {
                Debug.LogWarning("DownloadAsset: pack " + pack + " could not be saved: " + e.Message);
                www.Dispose();
                break;
            }
            www.Dispose();
            SetProgress(100);
            PlayerPrefs.SetInt(KEY_COUNT, pack);
            yield return LoadPack(pack, path);
        }
        indexDownload = 0;
        isDownloading = false;
    }

    void SetProgress(int percent)
    {
        if (MapController.instance)
        {
            MapController.instance.processDownloadAsset = percent;
        }
    }

    /// <summary>
    /// Loads a fetched pack file into its GameSetting bundle (through GameSetting.req) and marks
    /// the load as tried.
    /// </summary>
    IEnumerator LoadPack(int pack, string path)
    {
        AssetBundle bundle = null;
        if (File.Exists(path))
        {
            GameSetting.req = AssetBundle.LoadFromMemoryAsync(File.ReadAllBytes(path));
            yield return GameSetting.req;
            bundle = GameSetting.req.assetBundle;
        }
        if (bundle == null)
        {
            Debug.LogWarning("DownloadAsset: pack " + pack + " could not be loaded from " + path);
        }
        SetBundle(pack, bundle);
    }

    static AssetBundle GetBundle(int pack)
    {
        switch (pack)
        {
            case 1: return GameSetting.bundleCakeShop;
            case 2: return GameSetting.bundleMexican;
            case 3: return GameSetting.bundleDonut;
            case 4: return GameSetting.bundleSubway;
            case 5: return GameSetting.bundleSeafood;
            default: return GameSetting.bundleCream;
        }
    }

    static void SetBundle(int pack, AssetBundle bundle)
    {
        switch (pack)
        {
            case 1: GameSetting.bundleCakeShop = bundle; isReadCakeShop = true; break;
            case 2: GameSetting.bundleMexican = bundle; isReadMexican = true; break;
            case 3: GameSetting.bundleDonut = bundle; isReadDonut = true; break;
            case 4: GameSetting.bundleSubway = bundle; isReadSubway = true; break;
            case 5: GameSetting.bundleSeafood = bundle; isReadSeafood = true; break;
            default: GameSetting.bundleCream = bundle; isReadCream = true; break;
        }
    }
}
