/*
 * Checks each job of the game against values that one scripted run stored in run.Seen, under keys
 * that begin with the job number. The tests drive nothing themselves: they only read those
 * records, so a missing key means the script stopped before reaching that step, and the helper
 * failure reports run.Error. Seen<T> asserts that the key exists and casts its value, and Numbers
 * splits a space-separated record into ints. Some tests combine records from other jobs, such as
 * Job06 reading the round's pitch or Job11 rebuilding its expected line from job 10's score.
 */
using System;
using System.Linq;
using Xunit;

namespace Mower.Tests
{
    /// <summary>
    /// One test a job of ../shared/JOBS.md, each on what the scripted run of the game recorded.
    /// </summary>
    [Collection("Game")]
    public class JobTests
    {
        /// <summary>
        /// Supplied by xUnit through the constructor, because the class belongs to the "Game"
        /// collection.
        /// </summary>
        private GameRun run;

        public JobTests(GameRun run_)
        {
            run = run_;
        }

        private T Seen<T>(string key)
        {
            // Fails with the key and the run's error, so a failure shows where the script stopped,
            // not just that a value differed.
            Assert.True(run.Seen.ContainsKey(key), key + " was not reached: " + run.Error);
            // Unboxing needs the exact recorded type. Reading a float record as Seen<double>
            // throws InvalidCastException instead of converting.
            return (T)run.Seen[key];
        }

        private int[] Numbers(string key)
        {
            // Single spaces are expected. A double space would give an empty token, and int.Parse
            // would throw on it.
            return Seen<string>(key).Split(' ').Select(int.Parse).ToArray();
        }

        [Fact]
        public void Job01_StartPlaysTheIntroThenThePressStartMenuWithMusicAndPadLines()
        {
            Assert.Equal("PlayingIntro", Seen<string>("1.firstMode"));
            // Wall-clock seconds measured by a Stopwatch while frames were driven, so the range is
            // wide.
            Assert.InRange(Seen<double>("1.introSeconds"), 2.9, 10);
            Assert.Equal("Play", Seen<string>("1.startButtons"));
            // Read as object and compared by ToString, so the enum value is matched by name.
            Assert.Equal("Playing", Seen<object>("1.music").ToString());
            Assert.True(Seen<int>("1.padLinesDarkPixels") > 0);
        }

        [Fact]
        public void Job02_WithNobodySignedInTheMenuSignsAPlayerIn()
        {
            Assert.Equal(0, Seen<int>("2.signedInAtStart"));
            // The record is the gamer count followed by player one's gamertag.
            Assert.Equal("1 Player 1", Seen<string>("2.signedIn"));
        }

        [Fact]
        public void Job03_PlayOpensStorageLoadsTheDefaultTablesAndShowsTheTrialMainMenu()
        {
            Assert.Equal(Menus.MainTrial, Seen<Menus>("3.menu"));
            Assert.True(Seen<bool>("3.container"));
            Assert.StartsWith("Tessa 430,Gus 453,", Seen<string>("3.normalTable"));
        }

        [Fact]
        public void Job04_DPadAndStickMoveTheSelectionWithWrapAround()
        {
            // Each record is the button index after a move. One DPadDown from 0 gives 1. Two
            // DPadUp go to 0 and then wrap to 5. A stick push down then wraps 5 back to 0.
            Assert.Equal("1,5,0", Seen<string>("4.moves"));
        }

        [Fact]
        public void Job05_TheSliderSwitchesBetweenTheThreeTables()
        {
            // The first line of each table, in normal, survival, weedeater order, with two spaces
            // between name and score.
            Assert.Equal("1: Tessa  430|1: Tessa  125|1: Tessa  575", Seen<string>("5.tables"));
        }

        [Fact]
        public void Job06_OptionsChangeInversionAndVibrationWhichTheRoundUses()
        {
            Assert.True(Seen<bool>("6.inverted"));
            Assert.StartsWith("None,High", Seen<string>("6.vibration"));
            // The pitch recorded in job 10 after thirty frames with the right stick held, while
            // the inversion set in this job was on.
            Assert.Equal(-50f, Seen<float>("10.pitch"));
        }

        [Fact]
        public void Job07_CreditsPlayThenReturnToTheMenus()
        {
            Assert.InRange(Seen<double>("7.credits"), 2.5, 10);
        }

        [Fact]
        public void Job08_QuitLeavesTheGame()
        {
            Assert.True(Seen<bool>("8.quitClicked"));
            Assert.True(Seen<bool>("runReturned"));
            // The script records 8.stillRunning only after the quit click and thirty more frames,
            // so this key must be absent.
            Assert.False(run.Seen.ContainsKey("8.stillRunning"));
        }

        [Fact]
        public void Job09_TrialBuyStaysUnpaidAsksToSignInAndOffersNormalOnlyWithoutTheWeedeater()
        {
            Assert.Equal("True MainTrial", Seen<string>("9.afterBuy"));
            Assert.True(Seen<bool>("9.signInAsked"));
            Assert.Equal("Normal", Seen<string>("9.trialModes"));
            // Pressing Y twice cycles None, then Mower. The weedeater never appears in trial.
            Assert.Equal("None,Mower", Seen<string>("9.trialMachines"));
        }

        [Fact]
        public void Job10_ANormalRoundIsPlayedCutScoredSavedAndTallied()
        {
            // The machine and the height recorded at spawn, before the player lands.
            Assert.Equal("Mower 5", Seen<string>("10.spawn"));
            Assert.InRange(Seen<float>("10.landedY"), 1.5f, 2.1f);
            // noMachine, mower and weedEaterNotAvailable are shown, and weedEater is hidden.
            Assert.Equal("True True True False", Seen<string>("10.hud"));
            Assert.DoesNotContain(0, Numbers("10.hudTextDarkPixels"));
            // The start sound is not fading on the frame the mower starts, but it is fading later.
            Assert.Equal("False True", Seen<string>("10.startHandover"));
            Assert.True(Seen<bool>("10.engine"));
            Assert.Equal("Playing", Seen<object>("10.cuttingSound").ToString());
            Assert.Equal(0.195f, Seen<float>("10.moveStep"), 0.001f);
            Assert.Equal(-1.2f, Seen<float>("10.turnStep"), 0.001f);
            int[] cats = Numbers("10.cats");
            Assert.Equal(cats[0], cats[1]);
            // The count is at least the two cats the script drives onto, and every kill removes
            // one cat sprite.
            Assert.InRange(cats[0], 2, 5);
            Assert.False(Seen<bool>("10.stopped"));
            int[] result = Numbers("10.result");
            // The final score is whole seconds plus 30 per cat. For example, 150 seconds with 2
            // cats gives 150 + 60 = 210.
            Assert.Equal(result[0] + 30 * result[1], result[2]);
            // With that example, the tally ends "2 X 30s 60 210".
            Assert.EndsWith(result[1] + " X 30s " + 30 * result[1] + " " + result[2], Seen<string>("10.tally"));
            Assert.True(Seen<bool>("10.saved"));
            Assert.Contains("Player 1 " + result[2], Seen<string>("10.table"));
        }

        [Fact]
        public void Job11_TallyLeadsToTheHighlightedTableThenPlayAgainInTheSameMode()
        {
            // The expected line is hard-coded to rank 1, so the round's score must be the best in
            // the ascending normal table.
            Assert.Equal("True 1: Player 1  " + Numbers("10.result")[2], Seen<string>("11.highlight"));
            Assert.Equal("Play,Quit", Seen<string>("11.afterGame"));
            // The mode is unchanged, the cut percent is back to 0 and the player is active.
            Assert.Equal("Normal 0 True", Seen<string>("11.again"));
        }

        [Fact]
        public void Job12_SurvivalAddsTheTimeLeftShortensRoundsAndEndsInTheTable()
        {
            Assert.InRange(Seen<double>("12.start"), 470, 480);
            string[] round = Seen<string>("12.round1").Split(' ');
            // The record holds seconds left, cats, previous score, current score, total and
            // next-round minutes.
            int left = int.Parse(round[0]), cats = int.Parse(round[1]), current = int.Parse(round[3]), total = int.Parse(round[4]);
            // The survival score is time left less 30 per cat. For example, 400 seconds and 2 cats
            // give 340.
            Assert.Equal(left - 30 * cats, current);
            Assert.Equal("0", round[2]);
            Assert.Equal(current, total);
            Assert.Equal("7.5", round[5]);
            Assert.Equal("0 + " + current + " = " + total, Seen<string>("12.tally1"));
            // After the short second round times out, previous and final both equal the first
            // total, so that round added nothing.
            Assert.Equal("DonePlaying " + total + " " + total, Seen<string>("12.end"));
            Assert.Equal("True 1: Player 1  " + total, Seen<string>("12.table"));
        }

        [Fact]
        public void Job13_TheWeedeaterChallengeStrafesTurnsFasterSparesCatsAndHasItsOwnTable()
        {
            Assert.Equal("Weedeater False", Seen<string>("13.spawn"));
            Assert.Equal(0.15f, Seen<float>("13.strafeStep"), 0.001f);
            Assert.Equal(-3f, Seen<float>("13.turnStep"), 0.001f);
            // No kill, no cat removed and the engine still running: the weedeater spares cats.
            Assert.Equal("0 0 True", Seen<string>("13.cats"));
            int[] result = Numbers("13.result");
            // Whole seconds equal the final score, because no cat penalty applied.
            Assert.Equal(result[0], result[1]);
            Assert.Equal("True 1: Player 1  " + result[1], Seen<string>("13.table"));
        }

        [Fact]
        public void Job14_StartPausesWithResumeRestartOptionsAndQuit()
        {
            Assert.Equal("Resume,Restart,Options,Quit", Seen<string>("14.pauseButtons"));
            Assert.InRange(Seen<double>("14.restart"), 0, 1);
            // One kill before the restart and none after it, so a restart clears the kill count.
            Assert.Equal("1 0", Seen<string>("14.restartCats"));
            Assert.Equal("MainTrial False", Seen<string>("14.quit"));
        }

        [Fact]
        public void Job15_SigningOutDuringPlayReturnsToThePressStartScreen()
        {
            // Back in menu mode with the player inactive, and one gamer signed in again from the
            // press-start menu.
            Assert.Equal("Menu False 1", Seen<string>("15.signOut"));
        }
    }
}
