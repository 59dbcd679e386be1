using Mono.Data.Sqlite;
using UnityEngine;
using Xunit;

public class DataTests
{
    [Theory]
    [InlineData(1, "GamePlayBurger")]
    [InlineData(16, "GamePlayCakeShop")]
    [InlineData(41, "GamePlayMexican")]
    [InlineData(71, "GamePlayDonut")]
    [InlineData(101, "GamePlaySubway")]
    [InlineData(131, "GamePlaySushi")]
    [InlineData(161, "GamePlayPizza")]
    [InlineData(191, "GamePlaySeafood")]
    [InlineData(250, "GamePlayIceCream")]
    public void TheLevelLoaderReadsEachRestaurantsLevelFromTheShippedDatabase(int level, string table)
    {
        Host.Fresh();
        GameSetting.Num_Levels = level;
        GameSetting.Num_Class = 2;
        GameSetting.TIME_LEVEL = GameSetting.CUS_NUM = GameSetting.STAR1 = -1;
        LoadData loader = Host.Make<LoadData>();

        loader.LoadInfoGameplay(level);

        SqliteConnection conn = new SqliteConnection("URI=file:" + Application.dataPath + "/KB.db");
        conn.Open();
        SqliteCommand cmd = new SqliteCommand("select * from " + table + " where LEVEL = @level and Class = 2", conn);
        cmd.Parameters.AddWithValue("@level", level);
        SqliteDataReader row = cmd.ExecuteReader();
        Assert.True(row.Read());
        Assert.Equal(row.GetInt32(2), GameSetting.isFinish);
        Assert.Equal(row.GetInt32(4), GameSetting.TIME_LEVEL);
        Assert.Equal(row.GetInt32(5), GameSetting.CUS_NUM);
        Assert.Equal(row.GetInt32(6), GameSetting.STAR1);
        Assert.Equal(row.GetInt32(11), GameSetting.FoodID1);
        Assert.True(GameSetting.TIME_LEVEL > 0 && GameSetting.CUS_NUM > 0 && GameSetting.STAR1 > 0 && GameSetting.PercentTimeBar > 0);
        row.Close();
        conn.Close();
    }
}
