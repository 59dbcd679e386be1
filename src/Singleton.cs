using UnityEngine;

/// <summary>
/// Base of the game's manager behaviours (AchievementController, DailyRewardManager,
/// DailyTaskController, HeartManager, QuestWeekendManager, DataManager). Instance is the object
/// of type T in the scene; when there is none, one is created on its own GameObject and kept
/// across scene loads.
/// </summary>
public class Singleton<T> : MonoBehaviour where T : MonoBehaviour
{
    static T _instance;

    public static T Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<T>();
                if (_instance == null)
                {
                    GameObject owner = new GameObject(typeof(T).Name);
                    _instance = owner.AddComponent<T>();
                    DontDestroyOnLoad(owner);
                }
            }
            return _instance;
        }
    }

    /// <summary>The first awakened object becomes the instance.</summary>
    protected virtual void Awake()
    {
        if (_instance == null)
        {
            _instance = this as T;
        }
    }
}
