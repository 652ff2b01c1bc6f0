using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Shared;
using SQLite;

namespace DBHelper
{
    /// <summary>
    /// The game's SQLite database, one file in the app's personal folder. Every call opens its own
    /// connection, so the callers can make a new helper wherever they need one.
    /// </summary>
    public class DatabaseHelperClass
    {
        const string FileName = "Toy_Blast.db";

        // Row ids of tblScore, in the order GetCScoreList reads them.
        const int SettingsRow = 1;
        const int CoinsRow = 2;
        const int LevelPagePowersRow = 3;

        /// <summary>
        /// UpdatePowerInfo's power index: 0 to 4 are the columns in the order GetCScoreList reads
        /// them into its arrays (Language first, Sound last), 5 is TotalCoin.
        /// </summary>
        static readonly string[] PowerColumns = { "Language", "Launch", "Music", "Review", "Sound", "TotalCoin" };

        /// <summary>
        /// UpdateInfo's index on the settings row: 0 sound and 1 music (MainPage.UpdteButtons),
        /// 3 reviewed and 4 launch count (FeedbackHelper). No caller uses 2.
        /// </summary>
        static readonly string[] InfoColumns = { "Sound", "Music", null, "Review", "Launch" };

        /// <summary>
        /// The folder is looked up on every open. A new file gets the first four mode rows; the
        /// fifth (rewards) is added by GetCScoreList when it finds four.
        /// </summary>
        static SQLiteConnection Open()
        {
            string folder = Environment.GetFolderPath(Environment.SpecialFolder.Personal, Environment.SpecialFolderOption.Create);
            SQLiteConnection db = new SQLiteConnection(Path.Combine(folder, FileName));
            db.CreateTable<tblStar>();
            db.CreateTable<tblKeyValue>();
            if (db.CreateTable<tblScore>() == CreateTableResult.Created)
            {
                // Settings at level 1, then coins (which GetCScoreList converts without an empty
                // check), then the booster and unlock rows, all empty: nothing owned or unlocked.
                db.Insert(new tblScore("1"));
                db.Insert(new tblScore("1") { TotalCoin = "0" });
                db.Insert(new tblScore("1"));
                db.Insert(new tblScore("1"));
            }
            return db;
        }

        public IList<tblScore> ReadModeInformation()
        {
            using (SQLiteConnection db = Open())
            {
                return db.Query<tblScore>("SELECT * FROM tblScore ORDER BY id");
            }
        }

        public IList<tblStar> ReadLevelInformation()
        {
            using (SQLiteConnection db = Open())
            {
                return db.Query<tblStar>("SELECT * FROM tblStar");
            }
        }

        /// <summary>
        /// Null when the level has no saved result.
        /// </summary>
        public tblStar ReadLevelInfo(int level)
        {
            using (SQLiteConnection db = Open())
            {
                return db.Query<tblStar>("SELECT * FROM tblStar WHERE Level = ?", "" + level).FirstOrDefault();
            }
        }

        public void Insert(tblScore row)
        {
            using (SQLiteConnection db = Open())
            {
                db.Insert(row);
            }
        }

        public void Insert(tblStar row)
        {
            using (SQLiteConnection db = Open())
            {
                db.Insert(row);
            }
        }

        public void UpdateInfo(int infoToUpdate, string updatedValue)
        {
            using (SQLiteConnection db = Open())
            {
                db.Execute("UPDATE tblScore SET " + InfoColumns[infoToUpdate] + " = ? WHERE id = ?", updatedValue, SettingsRow);
            }
        }

        /// <summary>
        /// Sets column power of row id. Only the coins row takes coins as its TotalCoin: the other
        /// callers pass "" or "0", and row 3 keeps the Puzzle Cube unlock flag there.
        /// </summary>
        public void UpdatePowerInfo(int power, int id, string value, string coins)
        {
            using (SQLiteConnection db = Open())
            {
                db.Execute("UPDATE tblScore SET " + PowerColumns[power] + " = ? WHERE id = ?", value, id);
                if (id == CoinsRow)
                {
                    db.Execute("UPDATE tblScore SET TotalCoin = ? WHERE id = ?", coins, id);
                }
            }
        }

        /// <summary>
        /// The level goes to the settings row, where GetCScoreList reads LevelNumber; the coins go
        /// to row id.
        /// </summary>
        public void UpdateMainLevel(string level, int id, string totalCoins)
        {
            using (SQLiteConnection db = Open())
            {
                db.Execute("UPDATE tblScore SET Level = ? WHERE id = ?", level, SettingsRow);
                db.Execute("UPDATE tblScore SET TotalCoin = ? WHERE id = ?", totalCoins, id);
            }
        }

        /// <summary>
        /// A replay keeps the best result, as the cached copies in MainPage and LevelPage do: the
        /// stars and the score are only ever raised.
        /// </summary>
        public void UpdateLevelInfo(string level, string star, string score)
        {
            using (SQLiteConnection db = Open())
            {
                tblStar row = db.Query<tblStar>("SELECT * FROM tblStar WHERE Level = ?", level).FirstOrDefault();
                if (Convert.ToInt32(row.Star) > Convert.ToInt32(star))
                {
                    star = row.Star;
                }
                if (Convert.ToInt32(row.Score) > Convert.ToInt32(score))
                {
                    score = row.Score;
                }
                db.Execute("UPDATE tblStar SET Star = ?, Score = ? WHERE Level = ?", star, score, level);
            }
        }

        /// <summary>
        /// "" for a key never written.
        /// </summary>
        public string ReadKeyValue(string key)
        {
            using (SQLiteConnection db = Open())
            {
                tblKeyValue row = db.Find<tblKeyValue>(key);
                return row == null ? "" : row.Value;
            }
        }

        public void UpdateKeyValue(string key, string value)
        {
            using (SQLiteConnection db = Open())
            {
                db.InsertOrReplace(new tblKeyValue { Key = key, Value = value });
            }
        }

        /// <summary>
        /// One Rocket, Bomb and Puzzle Cube, all three unlocked, as LevelPage sets them at level 7.
        /// </summary>
        public void EnableLevelPagePowers()
        {
            using (SQLiteConnection db = Open())
            {
                db.Execute("UPDATE tblScore SET Language = ?, Launch = ?, Music = ?, Review = ?, Sound = ?, TotalCoin = ? WHERE id = ?",
                    "1", "1", "1", "1", "1", "1", LevelPagePowersRow);
            }
        }

        /// <summary>
        /// Saves the coins, the five board tools and the three level-page booster counts as they
        /// are in memory.
        /// </summary>
        public void UpdateAllPower()
        {
            int[] tools = MainPage._power_count;
            int[] boosters = LevelPage.Instance._power_count;
            using (SQLiteConnection db = Open())
            {
                db.Execute("UPDATE tblScore SET Language = ?, Launch = ?, Music = ?, Review = ?, Sound = ?, TotalCoin = ? WHERE id = ?",
                    "" + tools[0], "" + tools[1], "" + tools[2], "" + tools[3], "" + tools[4], "" + MainPage.TotalCoins, CoinsRow);
                db.Execute("UPDATE tblScore SET Language = ?, Launch = ?, Music = ? WHERE id = ?",
                    "" + boosters[0], "" + boosters[1], "" + boosters[2], LevelPagePowersRow);
            }
        }
    }
}
