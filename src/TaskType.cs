/// <summary>Tasks of the daily happiness offer that GameData.listTaskId can hold.</summary>
public enum TaskType
{
    OpenUI_DailyHappines
}
