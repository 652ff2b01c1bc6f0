/*
 * Each test stores a value through the game's own writers, overwrites the in-memory copy and
 * reloads with GetCScoreList, so an assertion passes only if the value came back from the file.
 * The constructor switches HOME before the test body runs, and Dispose restores it, reloads and
 * removes the folder. All reads and writes happen inside game.Do.
 */
using System;
using System.IO;
using Shared;
using Xunit;

namespace Toy_Blast.Tests
{
    /// <summary>
    /// Persistence through MainPage's own writers and GetCScoreList, each test on a fresh database
    /// file: HOME points at a new folder, and the database lives in the personal folder under it.
    /// They run on the game's thread; afterwards the game reads its own database again.
    /// </summary>
    [Collection("Game")]
    public class DatabaseTests : IDisposable
    {
        readonly GameFixture game;
        readonly string oldHome = Environment.GetEnvironmentVariable("HOME");
        /// <summary>
        /// A new GUID per instance, and xUnit builds one instance per test, so no two tests share a
        /// database.
        /// </summary>
        readonly string home = Path.Combine(Path.GetTempPath(), "toy_blast_db_" + Guid.NewGuid().ToString("N"));

        public DatabaseTests(GameFixture game)
        {
            this.game = game;
            Environment.SetEnvironmentVariable("HOME", home);
        }

        public void Dispose()
        {
            // HOME goes back first so that the reload below fills the game's statics from its
            // usual database, not the temporary one.
            Environment.SetEnvironmentVariable("HOME", oldHome);
            game.Do(() => MainPage.GetCScoreList());
            Directory.Delete(home, true);
        }

        [Fact]
        public void SoundToggleIsKeptAcrossALoad()
        {
            game.Do(() =>
            {
                MainPage.GetCScoreList();
                // A fresh database starts with sound at 0 and level 1.
                Assert.Equal(0, MainPage.settingArray[0]);
                Assert.Equal(1, MainPage.LevelNumber);

                MainPage.Instance.UpdteButtons(5);
                // Clearing the in-memory toggle means the 1 asserted below can only come from the
                // reload.
                MainPage.settingArray[0] = 0;
                MainPage.GetCScoreList();

                Assert.Equal(1, MainPage.settingArray[0]);
                Assert.Equal(0, MainPage.settingArray[1]);
            });
        }

        [Fact]
        public void CoinsAndLevelAreKeptWithoutTurningAdsOff()
        {
            game.Do(() =>
            {
                MainPage.GetCScoreList();
                MainPage.LevelNumber = 4;
                MainPage.TotalCoins = 510;
                MainPage.storeLevelAndTotalScore(2, MainPage.TotalCoins);

                // Overwritten so that the reload, not memory, must supply 4 and 510.
                MainPage.LevelNumber = 1;
                MainPage.TotalCoins = 0;
                MainPage.GetCScoreList();

                Assert.Equal(4, MainPage.LevelNumber);
                Assert.Equal(510, MainPage.TotalCoins);
                Assert.True(AdManager.is_enable_ads);
            });
        }

        [Fact]
        public void AReplayKeepsTheBestStarsAndScore()
        {
            game.Do(() =>
            {
                MainPage.GetCScoreList();
                GamePlay.levelNumber = 3;
                GamePlay.levelStar = 2;
                GamePlay.levelScore = 1000;
                MainPage.storeCoinForLevel();
                MainPage.GetCScoreList();
                Assert.Equal(2, MainPage.Instance.adventure_starList_[2]);

                // A lower star count with a higher score: after the reload the stars stay at 2
                // while the score list holds 2000.
                GamePlay.levelStar = 1;
                GamePlay.levelScore = 2000;
                MainPage.storeCoinForLevel();
                MainPage.GetCScoreList();

                Assert.Equal(2, MainPage.Instance.adventure_starList_[2]);
                Assert.Equal(2000, MainPage.Instance.score_list[2]);
            });
        }
    }
}
