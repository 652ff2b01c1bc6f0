namespace DBHelper
{
    /// <summary>
    /// The result kept for one played level.
    /// </summary>
    public class tblStar
    {
        public string Level { get; set; } = "";
        public string Star { get; set; } = "";
        public string Score { get; set; } = "";

        public tblStar()
        {
        }

        public tblStar(string level, string star, string score)
        {
            Level = level;
            Star = star;
            Score = score;
        }
    }
}
