using UnityEngine;

/// <summary>
/// The game's services object: it holds the progress record read from the cloud save and
/// whether one was found, and starts the cloud sign-in when it wakes.
/// </summary>
public class AdsController : Singleton<AdsController>
{
    /// <summary>The progress record last read from the cloud save (PlayerGameData.LoadSave).</summary>
    public static PlayerGameData cloud_playerGameData;

    /// <summary>-1 while unknown, 0 when there is no cloud record (or nobody signed in), 1 when one was read.</summary>
    public static int isDataOnCloud = -1;

    /// <summary>Shows debug information and uses the test keys (set in the Inspector).</summary>
    public bool GetDebugInfo;

    public static AdsController instance
    {
        get { return Instance; }
    }

    protected override void Awake()
    {
        base.Awake();
        DontDestroyOnLoad(gameObject);
    }

    void Start()
    {
        GPGS_CloudSave.Instance.Init();
    }
}
