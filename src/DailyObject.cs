using UnityEngine.UI;

/// <summary>
/// Plain data for one daily task before it becomes a row. DailyItem.DailyCreat copies it into a
/// DailyItem.
/// </summary>
public class DailyObject
{
    public DailyType dailyType;
    public string name;
    public string content;
    public int level1;
    public int level2;
    public Image iconReward;
    public int reward1;
    public int reward2;
    public int reward3;
    public int scoreCurrent;
    public int levelDone;
    public int[] excludeID;
    public int unlockAt;
    public int IsEndLess;
    /// <summary>
    /// This default is replaced by the constructor's argument, which may be null. Only the empty
    /// constructor keeps it.
    /// </summary>
    public ModelReward reward = new ModelReward();

    /// <summary>
    /// The level2 argument comes after levelDoneObj, not next to level1Obj, so callers passing it
    /// by position must follow this order.
    /// </summary>
    public DailyObject(DailyType dailyTypeObj, string nameObj, string contentObj, int level1Obj, int reward1Obj,
        int reward2Obj, int reward3Obj, int scoreCurrentObj, int levelDoneObj, int level2, int unlockAt, int IsEndLess,
        ModelReward reward)
    {
        this.dailyType = dailyTypeObj;
        this.name = nameObj;
        this.content = contentObj;
        this.level1 = level1Obj;
        this.level2 = level2;
        this.reward1 = reward1Obj;
        this.reward2 = reward2Obj;
        this.reward3 = reward3Obj;
        this.scoreCurrent = scoreCurrentObj;
        this.levelDone = levelDoneObj;
        this.unlockAt = unlockAt;
        this.IsEndLess = IsEndLess;
        this.reward = reward;
    }

    /// <summary>
    /// The row form of DailyTaskControl.listDaily: type, tier, target (level1 and level2, the goal
    /// shown in the name and measured by the progress bar), name and content keys, reward1 and
    /// reward2, shown flag, excluded types, reward icon names, reward amounts {tickets, whisk, coin,
    /// boostCake}, reward3, and the unlock level. The tier, shown flag and icon names have no field.
    /// </summary>
    public DailyObject(DailyType dailyTypeObj, int tier, int level, string nameObj, string contentObj, int reward1Obj,
        int reward2Obj, bool shown, int[] excludeIDObj, string[] rewardNames, int[] rewards, int reward3Obj, int unlockAt)
        : this(dailyTypeObj, tier, level, nameObj, contentObj, reward1Obj, reward2Obj, shown, excludeIDObj, rewardNames,
            rewards, reward3Obj, 0, unlockAt)
    {
    }

    /// <summary>
    /// The longer row form adds IsEndLess before the unlock level.
    /// </summary>
    public DailyObject(DailyType dailyTypeObj, int tier, int level, string nameObj, string contentObj, int reward1Obj,
        int reward2Obj, bool shown, int[] excludeIDObj, string[] rewardNames, int[] rewards, int reward3Obj, int IsEndLess,
        int unlockAt)
        : this(dailyTypeObj, nameObj, contentObj, level, reward1Obj, reward2Obj, reward3Obj, 0, 0, level, unlockAt,
            IsEndLess, new ModelReward())
    {
        this.excludeID = excludeIDObj;
        this.reward.tickets = rewards[0];
        this.reward.whisk = rewards[1];
        this.reward.coin = rewards[2];
        this.reward.boostCake = rewards[3];
    }

    public DailyObject()
    {
    }
}
