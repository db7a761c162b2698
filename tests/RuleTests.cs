/*
 * Checks the rules beneath the jobs in two ways. Some tests read records from the scripted run.
 * Others call Level and HighScoresManager directly, with private statics set through SetField.
 * Those direct calls change the game's shared static state and the save folder, which is why the
 * class joins the "Game" collection: xUnit does not run tests of one collection in parallel. Every
 * table test starts with DefaultTables, which removes the saves and reloads, so the outcome of one
 * test never carries into the next. The constructor fails every test at once if the run ended with
 * an error.
 */
using System;
using System.IO;
using Microsoft.Xna.Framework.Storage;
using Xunit;
using static Mower.Tests.Driver;

namespace Mower.Tests
{
    /// <summary>
    /// The rules the jobs rest on, through the game's own code: what the scripted run recorded,
    /// and the score and table code called directly once the run has ended.
    /// </summary>
    [Collection("Game")]
    public class RuleTests
    {
        private GameRun run;
        /// <summary>
        /// The save folder that job 3 checks exists. Directory.GetFiles below throws if it does
        /// not.
        /// </summary>
        private static readonly string Saves = Path.Combine(GameRun.SaveFolder, "Mower");

        public RuleTests(GameRun run_)
        {
            run = run_;
            Assert.Null(run.Error);
        }

        /// <summary>
        /// Sets the two statics that CheckHighScore reads, the play mode and the final score.
        /// </summary>
        private static void Score(GamePlayMode mode, int score)
        {
            SetField(typeof(Game1), "gamePlayMode", mode);
            SetField(typeof(Level), "finalScore", score);
        }

        /// <summary>
        /// Starts from the default tables, with no saves and a storage device chosen.
        /// </summary>
        private static void DefaultTables()
        {
            // A device is set before reloading. Deleting every save then forces the reload back to
            // the default tables.
            SetField(typeof(HighScoresManager), "storageDevice", new StorageDevice());
            foreach (string file in Directory.GetFiles(Saves))
                File.Delete(file);
            HighScoresManager.ReloadHighScores();
        }

        [Fact]
        public void FinalScoreIsSecondsPlusThirtyPerCatAndSurvivalAddsSecondsLeftLessPenalties()
        {
            // Seconds and cats are set directly, then the score is computed.
            SetField(typeof(Level), "currentTime", TimeSpan.FromSeconds(120.7));
            SetField(typeof(Level), "numOfKilledCats", 2);
            Level.CalculateFinalScore();
            // 120.7 seconds count as 120 whole seconds, plus 2 × 30, giving 180.
            Assert.Equal(180, Level.GetFinalScore());

            SetField(typeof(Level), "finalScore", 100);
            SetField(typeof(Level), "currentTime", TimeSpan.FromSeconds(90));
            SetField(typeof(Level), "numOfKilledCats", 1);
            // Survival: 90 seconds left less 30 for one cat gives a current score of 60. The
            // earlier final score of 100 becomes the previous score, so the final score is 160.
            Level.CalculateSurvivalFinalScore();
            Assert.Equal(100, Level.GetPreviousScore());
            Assert.Equal(60, Level.GetCurrentScore());
            Assert.Equal(160, Level.GetFinalScore());
        }

        [Theory]
        [InlineData(GamePlayMode.Normal, 500, 3)]
        [InlineData(GamePlayMode.Survival, 100, 3)]
        [InlineData(GamePlayMode.WeedEaterChallenge, 600, 2)]
        [InlineData(GamePlayMode.Normal, 900, -1)]
        [InlineData(GamePlayMode.Survival, -200, -1)]
        public void ANewResultTakesItsSortedPlaceHighlightedOrChangesNothing(GamePlayMode mode, int score, int place)
        {
            DefaultTables();
            // Joins all six arrays, so the no-entry case can prove that no table changed at all.
            Func<string> table = () => string.Join(",", HighScoresManager.GetNormalHighScoresNames()) + string.Join(",", HighScoresManager.GetNormalHighScoreValues()) +
                string.Join(",", HighScoresManager.GetSurvivalHighScoresNames()) + string.Join(",", HighScoresManager.GetSurvivalHighScoreValues()) +
                string.Join(",", HighScoresManager.GetWChallengeHighScoresNames()) + string.Join(",", HighScoresManager.GetWChallengeHighScoreValues());
            string before = table();
            Score(mode, score);
            HighScoresManager.CheckHighScore();

            if (place < 0)
            {
                Assert.False(HighScoresManager.IsHighLighted());
                Assert.Equal(before, table());
                return;
            }
            int[] values = mode == GamePlayMode.Normal ? HighScoresManager.GetNormalHighScoreValues() :
                mode == GamePlayMode.Survival ? HighScoresManager.GetSurvivalHighScoreValues() : HighScoresManager.GetWChallengeHighScoreValues();
            string[] names = mode == GamePlayMode.Normal ? HighScoresManager.GetNormalHighScoresNames() :
                mode == GamePlayMode.Survival ? HighScoresManager.GetSurvivalHighScoresNames() : HighScoresManager.GetWChallengeHighScoresNames();
            Assert.True(HighScoresManager.IsHighLighted());
            Assert.Equal(place, HighScoresManager.GetHighLightIndex());
            Assert.Equal("Player 1", names[place]);
            Assert.Equal(score, values[place]);
            // Nine comparisons cover the ten entries: each pair must be descending in survival and
            // ascending otherwise.
            for (int i = 0; i < 9; i++)
                Assert.True(mode == GamePlayMode.Survival ? values[i] >= values[i + 1] : values[i] <= values[i + 1]);
        }

        [Fact]
        public void TablesAreSavedAndReloadedAndFallBackToDefaultsWhenMissingOrCorrupt()
        {
            DefaultTables();
            Assert.Equal("Tessa", HighScoresManager.GetNormalHighScoresNames()[0]);
            Score(GamePlayMode.Normal, 200);
            HighScoresManager.CheckHighScore();
            // Overwriting the in-memory name proves the next reload reads the saved file and not
            // the array.
            HighScoresManager.GetNormalHighScoresNames()[0] = "Changed";
            HighScoresManager.ReloadHighScores();
            Assert.Equal("Player 1", HighScoresManager.GetNormalHighScoresNames()[0]);
            Assert.Equal(200, HighScoresManager.GetNormalHighScoreValues()[0]);

            Score(GamePlayMode.Survival, 0);
            HighScoresManager.CheckHighScore();
            HighScoresManager.ReloadHighScores();
            // Survival sorts descending, so 0 lands at index 8. The normal value still being 200
            // shows that saving one table leaves the others intact.
            Assert.Equal(0, HighScoresManager.GetSurvivalHighScoreValues()[8]);
            Assert.Equal(200, HighScoresManager.GetNormalHighScoreValues()[0]);

            // A save that cannot be parsed must make the reload fall back to the default table.
            File.WriteAllText(Path.Combine(Saves, "NormalHighScores.dbs"), "not a table");
            HighScoresManager.ReloadHighScores();
            Assert.Equal("Tessa", HighScoresManager.GetNormalHighScoresNames()[0]);
            Assert.Equal(430, HighScoresManager.GetNormalHighScoreValues()[0]);
        }

        [Fact]
        public void AFailedSaveIsRetriedOnceADeviceIsChosen()
        {
            DefaultTables();
            string normal = Path.Combine(Saves, "NormalHighScores.dbs");
            // A directory at the save file's path makes the write fail.
            Directory.CreateDirectory(normal);
            Score(GamePlayMode.Normal, 300);
            SetField(typeof(HighScoresManager), "requestSave", true);
            // The requested save fails, and no file is written.
            HighScoresManager.Update();
            Assert.False(File.Exists(normal));

            Directory.Delete(normal);
            // With the path clear, the next Update writes the score, so the request stayed pending
            // after the failure.
            HighScoresManager.Update();
            HighScoresManager.ReloadHighScores();
            Assert.Equal(300, HighScoresManager.GetNormalHighScoreValues()[0]);
        }

        [Fact]
        public void TableSwitchingLeavesNoHistoryAndBackReturnsToTheMenuLeft()
        {
            // Switching tables with DPadRight pushed nothing onto previousMenus, which still holds
            // only Start.
            Assert.Equal("Start", run.Seen["4.historyAfterTables"]);
            Assert.Equal(Menus.MainTrial, run.Seen["4.back"]);
        }

        [Fact]
        public void SlideOptionsWrapBothWays()
        {
            // Left gives None, a second Left wraps to High, and Right wraps back to None.
            Assert.Equal("None,High,None", run.Seen["6.vibration"]);
        }

        [Fact]
        public void AFadeOutStopsTheSoundAndRestoresItsVolume()
        {
            // The volume was below 0.5 mid-fade, is back at 0.5 once stopped, and the sound no
            // longer reports fading.
            Assert.Equal("True 0.5 False", run.Seen["rule.fade"]);
        }

        [Fact]
        public void TimePausedIsNotCountedCountingUpOrDown()
        {
            // The clock moved less than half a second across a pause of over two seconds, whether
            // it counts up in normal play or down in survival.
            Assert.InRange((double)run.Seen["14.clockGap"], 0, 0.5);
            Assert.InRange((double)run.Seen["rule.survivalClockGap"], 0, 0.5);
        }
    }
}
