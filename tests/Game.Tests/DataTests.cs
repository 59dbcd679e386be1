/*
 * Checks the level data in the shipped KB.db SQLite database. The theory runs
 * LoadData.LoadInfoGameplay on one level from each restaurant's table. It then compares the
 * GameSetting statics the loader fills with the matching class-2 row. The fact queries each
 * GamePlay table directly for goal-type coverage and customer targets.
 */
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
        // Set to -1 so that, if the loader leaves these unwritten, the positivity assertion below
        // fails instead of passing on a leftover value.
        GameSetting.TIME_LEVEL = GameSetting.CUS_NUM = GameSetting.STAR1 = -1;
        LoadData loader = Host.Make<LoadData>();

        loader.LoadInfoGameplay(level);

        SqliteConnection conn = new SqliteConnection("URI=file:" + Application.dataPath + "/KB.db");
        conn.Open();
        // The table name is concatenated because SQL parameters cannot name tables. The level is
        // bound as a parameter.
        SqliteCommand cmd = new SqliteCommand("select * from " + table + " where LEVEL = @level and Class = 2", conn);
        cmd.Parameters.AddWithValue("@level", level);
        SqliteDataReader row = cmd.ExecuteReader();
        Assert.True(row.Read());
        // Columns are read by position: 2 isFinish, 4 TIME_LEVEL, 5 CUS_NUM, 6 STAR1, 11 FoodID1.
        // Reordering the table's columns breaks these checks.
        Assert.Equal(row.GetInt32(2), GameSetting.isFinish);
        Assert.Equal(row.GetInt32(4), GameSetting.TIME_LEVEL);
        Assert.Equal(row.GetInt32(5), GameSetting.CUS_NUM);
        Assert.Equal(row.GetInt32(6), GameSetting.STAR1);
        Assert.Equal(row.GetInt32(11), GameSetting.FoodID1);
        Assert.True(GameSetting.TIME_LEVEL > 0 && GameSetting.CUS_NUM > 0 && GameSetting.STAR1 > 0 && GameSetting.PercentTimeBar > 0);
        row.Close();
        conn.Close();
    }

    /// <summary>
    /// Across its levels and classes each restaurant uses every goal type 1-20 that the rules know
    /// (GameSetting.LevelNoBurn and its siblings, GameManage.CheckGameOver), and no customer goal
    /// asks for more customers than the level sends.
    /// </summary>
    [Fact]
    public void EveryRestaurantsLevelsUseEachGoalTypeWithTargetsALevelCanReach()
    {
        Host.Fresh();
        SqliteConnection conn = new SqliteConnection("URI=file:" + Application.dataPath + "/KB.db");
        conn.Open();
        foreach (string table in new[] { "Burger", "CakeShop", "Mexican", "Donut", "Subway", "Sushi", "Pizza", "Seafood", "IceCream" })
        {
            // The first count must be 20, meaning every goal type from 1 to 20 appears. The second
            // must be 0. For example, a row with isFinish 9, CUS_NUM 12 and STAR1 15 is counted
            // once and fails the test.
            SqliteCommand cmd = new SqliteCommand("select count(distinct isFinish), count(case when isFinish in (9, 10, 11, 12, 13, 14, 19, 20)"
                + " and STAR1 > CUS_NUM then 1 end) from GamePlay" + table + " where isFinish between 1 and 20", conn);
            SqliteDataReader row = cmd.ExecuteReader();
            Assert.True(row.Read());
            Assert.Equal((20, 0), (row.GetInt32(0), row.GetInt32(1)));
            row.Close();
        }
        conn.Close();
    }
}
