using SQLite;

namespace DBHelper
{
    /// <summary>
    /// One row of the mode table. MainPage.GetCScoreList reads the rows by position: 1 settings,
    /// 2 coins and board tools, 3 level-page boosters, 4 tool unlocks, 5 rewards. Every column is
    /// a string, and "" means never set.
    /// </summary>
    public class tblScore
    {
        [PrimaryKey, AutoIncrement]
        public int id { get; set; }
        public string Level { get; set; } = "";
        public string Sound { get; set; } = "";
        public string Music { get; set; } = "";
        public string Review { get; set; } = "";
        public string Launch { get; set; } = "";
        public string Language { get; set; } = "";
        public string TotalCoin { get; set; } = "";

        public tblScore()
        {
        }

        public tblScore(string level)
        {
            Level = level;
        }
    }
}
