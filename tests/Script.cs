/*
 * Plays the whole game once, as a player would, and stores what each job showed in the shared seen
 * dictionary for JobTests and RuleTests to check. Every step drives input through the driver
 * (Press, Sticks, Frames, Until) and then reads game state, often private fields through Field.
 * Each step starts from the menu or round the previous step left, so the order matters and is not
 * numeric. Job 9 runs before 5, the fade rule sits between options and credits, and pause, restart
 * and quit come after the first round. Survival needs the trial simulation turned off, and
 * quitting, which should end the game, runs last.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Engine;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Media;
using Microsoft.Xna.Framework.Input;
using static Mower.Tests.Driver;

namespace Mower.Tests
{
    /// <summary>
    /// Plays the jobs in order, as a player would, and records what each one showed under keys
    /// named by job number.
    /// </summary>
    public class Script
    {
        private Driver d;
        private Dictionary<string, object> seen;
        private Game1 game;

        public Script(Driver driver, Dictionary<string, object> seen_)
        {
            d = driver;
            seen = seen_;
            game = (Game1)driver.Game;
        }

        /// <summary>
        /// The game mode is compared by its enum name.
        /// </summary>
        private string GameMode { get { return Field<object>(game, "gameMode").ToString(); } }
        private Player Player { get { return Field<Player>(game, "player"); } }
        private Level Lawn { get { return Field<Level>(game, "lawn"); } }
        /// <summary>
        /// The selected index on the current menu, read from MenuManager's private static.
        /// </summary>
        private int CurrentButton { get { return Field<int>(typeof(MenuManager), "currentButton"); } }
        private Menu CurrentMenu { get { return MenuManager.GetMenuFromName(MenuManager.GetCurrentMenuName()); } }

        private void WaitForMenu(Menus menu)
        {
            // Waits for both the name and the InUse status, so input is sent only once a menu has
            // finished appearing.
            d.Until(() => MenuManager.GetCurrentMenuName() == menu && MenuManager.GetMenuStatus() == MenuSatus.InUse, menu.ToString());
        }

        private void Click(int button)
        {
            // Walks one DPad press at a time towards the index, without relying on wrap-around,
            // and then presses A.
            while (CurrentButton != button)
                d.Press(CurrentButton < button ? Buttons.DPadDown : Buttons.DPadUp);
            d.Press(Buttons.A);
        }

        private string Text(string name)
        {
            // First throws if the current menu has no text with that name.
            return CurrentMenu.GetTexts().First(text => text.GetName() == name).GetText();
        }

        private List<string> ButtonNames()
        {
            return Field<List<MenuButton>>(CurrentMenu, "buttons").Select(button => button.GetName()).ToList();
        }

        private bool Shown(string image)
        {
            // A HUD image counts as shown when its hidden field is false.
            return !Field<bool>(Field<Image>(Field<HUD>(Player, "hud"), image), "hidden");
        }

        private void MoveCutterTo(Vector3 target)
        {
            Vector3 main = Player.Main.getPosition(true);
            // The cutter sits at a fixed offset from the body. Moving the body to the target less
            // that offset puts the cutter over the target, and Y is kept. Example: body (0,2,0)
            // with cutter (0,2,-1.5) and target (4,0,4) moves the body to (4,2,5.5).
            Vector3 offset = Player.GetMowerPos() - main;
            Player.Main.Position(target.X - offset.X, main.Y, target.Z - offset.Z);
        }

        private PointSpriteCollection Collection(string name)
        {
            return Field<PointSpriteCollection>(Lawn, name);
        }

        private void StartRound(Menus gameTypeMenu, int mode)
        {
            Click(0);
            WaitForMenu(gameTypeMenu);
            Click(mode);
            d.Until(() => GameMode == "GamePlay", "a round");
            // The script waits for the drop to end before giving input, using the same height as
            // the landing check.
            d.Until(() => Player.Main.getPosition(true).Y < 2.2f, "the player to land");
        }

        /// <summary>
        /// Drives the cutter over every blade left until the round ends.
        /// </summary>
        private void CutAllGrass()
        {
            d.Until(() =>
            {
                // Each frame moves to whichever blade is first in the collection. Cut blades leave
                // it, so the target keeps changing until the round ends.
                if (GameMode == "GamePlay" && Collection("OkGrassCollection").GetNumberOfPoints() > 0)
                    MoveCutterTo(Collection("OkGrassCollection").pointSprites[0].Position);
                return GameMode != "GamePlay";
            }, "the lawn to be cut", 240);
        }

        /// <summary>
        /// Goes on from a tally to the after-game table and returns its highlighted line, then
        /// quits to the main menu.
        /// </summary>
        private string TableThenQuit(Menus table)
        {
            d.Press(Buttons.A);
            WaitForMenu(table);
            // Takes the highlighted line before pressing on, because the table is left on the next
            // press.
            string line = HighScoresManager.IsHighLighted() + " " + CurrentMenu.GetTexts()[HighScoresManager.GetHighLightIndex()].GetText();
            d.Press(Buttons.A);
            WaitForMenu(Menus.AfterGame);
            // Button 1 on the after-game menu quits to the main menu.
            Click(1);
            WaitForMenu(Menus.Main);
            return line;
        }

        /// <summary>
        /// How much the value changes over one update.
        /// </summary>
        private float Step(Func<float> value)
        {
            // Input must already be held through Sticks. The result is the change over exactly one
            // driven frame.
            float before = value();
            d.Frame();
            return value() - before;
        }

        private string Table(string[] names, int[] values)
        {
            // Pairs each name with the value at the same index, giving for example "Tessa 430,Gus
            // 453".
            return string.Join(",", names.Zip(values, (name, value) => name + " " + value));
        }

        public void Play()
        {
            // 1, 2: intro, press-start menu, sign-in
            seen["1.firstMode"] = GameMode;
            // Counted before any frame runs, to show that nobody is signed in at the start.
            seen["2.signedInAtStart"] = Gamer.SignedInGamers.Count;
            Stopwatch intro = Stopwatch.StartNew();
            d.Until(() => GameMode == "Menu", "the intro to end");
            seen["1.introSeconds"] = intro.Elapsed.TotalSeconds;
            WaitForMenu(Menus.Start);
            seen["1.startButtons"] = string.Join(",", ButtonNames());
            seen["1.music"] = MediaPlayer.State;
            seen["1.padLinesDarkPixels"] = d.DarkPixelsIn(new Rectangle(950, 45, 300, 90));
            // Throws if the menu has not signed player one in by now, because loggedInGamer would
            // be null.
            seen["2.signedIn"] = Gamer.SignedInGamers.Count + " " + Players.Player1.loggedInGamer.Gamertag;

            // 3: storage and high-score load
            d.Press(Buttons.A);
            WaitForMenu(Menus.MainTrial);
            // A few extra frames let storage open and the tables load.
            d.Frames(3);
            seen["3.menu"] = MenuManager.GetCurrentMenuName();
            seen["3.container"] = Directory.Exists(Path.Combine(GameRun.SaveFolder, "Mower"));
            seen["3.normalTable"] = Table(HighScoresManager.GetNormalHighScoresNames(), HighScoresManager.GetNormalHighScoreValues());

            // 4: navigation
            d.Press(Buttons.DPadDown);
            int down = CurrentButton;
            d.Press(Buttons.DPadUp);
            d.Press(Buttons.DPadUp);
            int wrapped = CurrentButton;
            // A full stick push down followed by a release makes one stick click.
            d.Sticks(new Vector2(0, -1), Vector2.Zero);
            d.Sticks(Vector2.Zero, Vector2.Zero);
            seen["4.moves"] = down + "," + wrapped + "," + CurrentButton;

            // 9: buying answers unpaid; a player not signed in is asked to sign in
            Click(3);
            d.Frames(10);
            // Clicking buy leaves trial mode on and the menu unchanged.
            seen["9.afterBuy"] = Guide.IsTrialMode + " " + MenuManager.GetCurrentMenuName();
            Gamer.SignedInGamers.Clear();
            // Only player two is signed in, so pressing A should lead the game to sign in player
            // one.
            Gamer.SignedInGamers.Add(new SignedInGamer(PlayerIndex.Two, "Other"));
            d.Frames(5);
            d.Press(Buttons.A);
            seen["9.signInAsked"] = Gamer.SignedInGamers[PlayerIndex.One] != null;
            // Every gamer but player one is removed, so the later steps see a single player.
            Gamer.SignedInGamers.RemoveAll(gamer => gamer.PlayerIndex != PlayerIndex.One);

            // 5: high score tables
            Click(1);
            List<string> tables = new List<string>();
            foreach (Menus table in new[] { Menus.NormalHighScores, Menus.SurvivalHighScores, Menus.WChallengeHighScores })
            {
                WaitForMenu(table);
                tables.Add(CurrentMenu.GetTexts()[0].GetText());
                // DPadRight moves to the next table. It is not pressed on the last table, so the B
                // press returns from the weedeater table.
                if (table != Menus.WChallengeHighScores)
                    d.Press(Buttons.DPadRight);
            }
            seen["5.tables"] = string.Join("|", tables);
            d.Press(Buttons.B);
            WaitForMenu(Menus.MainTrial);
            seen["4.historyAfterTables"] = string.Join(",", MenuManager.previousMenus);

            // 6: options, and 4: slide options and Back
            Click(2);
            WaitForMenu(Menus.Options);
            // One DPadRight toggles inversion, and DPadDown then moves to the vibration option.
            d.Press(Buttons.DPadRight);
            seen["6.inverted"] = Field<bool>(typeof(Player), "inverted");
            d.Press(Buttons.DPadDown);
            List<object> vibration = new List<object>();
            foreach (Buttons button in new[] { Buttons.DPadLeft, Buttons.DPadLeft, Buttons.DPadRight })
            {
                d.Press(button);
                vibration.Add(Field<VibrationAmount>(typeof(Player), "vibrationAmount"));
            }
            seen["6.vibration"] = string.Join(",", vibration);
            d.Press(Buttons.B);
            WaitForMenu(Menus.MainTrial);
            seen["4.back"] = MenuManager.GetCurrentMenuName();

            // rule: a fading sound stops at the end of its fade with its volume restored
            AudioEngine.PlaySuperSound("Weedeater Idle", new GameTime());
            // A new GameTime supplies the start time, and the fade lasts half a second.
            AudioEngine.SoundFadeOut("Weedeater Idle", new GameTime().TotalRealTime, TimeSpan.FromSeconds(0.5));
            d.Frames(5);
            SoundEffectInstance idle = Field<List<SuperSound>>(typeof(AudioEngine), "SuperSounds").First(sound => sound.GetName() == "Weedeater Idle").GetSEInstance();
            // Read a few frames into the fade, before it finishes.
            float midFade = idle.Volume;
            d.Until(() => AudioEngine.GetSoundStatus("Weedeater Idle") == SoundState.Stopped, "the fade to end", 5);
            seen["rule.fade"] = (midFade < 0.5f) + " " + idle.Volume + " " + AudioEngine.IsSoundFadingOut("Weedeater Idle");

            // 7: credits
            Click(4);
            d.Until(() => GameMode == "PlayingCredits", "credits");
            Stopwatch credits = Stopwatch.StartNew();
            d.Until(() => GameMode == "Menu", "credits to end");
            seen["7.credits"] = credits.Elapsed.TotalSeconds;
            WaitForMenu(Menus.MainTrial);

            // 9, 10: the trial game type menu, then a normal round
            Click(0);
            WaitForMenu(Menus.GameTypeTrial);
            // Recorded on the trial game-type menu before Click(0) starts a normal round.
            seen["9.trialModes"] = string.Join(",", ButtonNames());
            Click(0);
            d.Until(() => GameMode == "GamePlay", "a round");
            // Recorded on the first gameplay frame, while the player is still dropping in.
            seen["10.spawn"] = Player.GetCurrentMachine() + " " + Player.Main.getPosition(true).Y;
            d.Until(() => Player.Main.getPosition(true).Y < 2.2f, "the player to land");
            d.Frames(10);
            seen["10.landedY"] = Player.Main.getPosition(true).Y;
            seen["10.hud"] = Shown("noMachine") + " " + Shown("mower") + " " + Shown("weedEaterNotAvailable") + " " + Shown("weedEater");
            seen["10.hudTextDarkPixels"] = d.DarkPixelsIn(new Rectangle(80, 60, 100, 40)) + " " + d.DarkPixelsIn(new Rectangle(900, 535, 150, 70));
            List<Machines> machines = new List<Machines>();
            d.Press(Buttons.Y);
            machines.Add(Player.GetCurrentMachine());
            d.Press(Buttons.Y);
            machines.Add(Player.GetCurrentMachine());
            seen["9.trialMachines"] = string.Join(",", machines);
            // A starts the mower. The start sound should begin fading only later, handing over to
            // the engine sound.
            d.Press(Buttons.A);
            bool startFadingAtOnce = AudioEngine.IsSoundFadingOut("Mower Start");
            d.Until(() => AudioEngine.IsSoundFadingOut("Mower Start") || AudioEngine.GetSoundStatus("Mower Start") == SoundState.Stopped, "the start sound to hand over", 5);
            seen["10.startHandover"] = startFadingAtOnce + " " + AudioEngine.IsSoundFadingOut("Mower Start");
            d.Until(() => AudioEngine.GetSoundStatus("Mower Engine") == SoundState.Playing, "the engine sound", 5);
            seen["10.engine"] = Player.IsMoworOn();
            d.Sticks(new Vector2(0, 1), Vector2.Zero);
            // Forward movement lowers Z, so -Z is measured to get a positive step.
            seen["10.moveStep"] = Step(() => -Player.Main.getPosition(true).Z);
            seen["10.cuttingSound"] = AudioEngine.GetSoundStatus("Mower Cutting");
            // The right stick is held at (1,1): the first frame measures the turn, and thirty more
            // frames let the pitch settle.
            d.Sticks(Vector2.Zero, new Vector2(1, 1));
            seen["10.turnStep"] = Step(() => Field<Vector3>(Player.Main, "rotation").Y);
            d.Frames(30);
            seen["10.pitch"] = Player.GetHinge().getPitch();
            d.Sticks(Vector2.Zero, Vector2.Zero);
            PointSpriteCollection cats = Collection("CatCollection");
            int catsBefore = cats.GetNumberOfPoints();
            int killedBefore = Level.GetNumOfKilledCats();
            for (int i = 0; i < 2; i++)
            {
                // Each pass drives onto whichever cat is now first, so two passes target two
                // different cats.
                MoveCutterTo(cats.pointSprites[0].Position);
                d.Frames(3);
            }
            seen["10.cats"] = (Level.GetNumOfKilledCats() - killedBefore) + " " + (catsBefore - cats.GetNumberOfPoints());
            d.Until(() => AudioEngine.GetSoundStatus("Mower Start") == SoundState.Stopped, "the start sound to end", 5);
            d.Press(Buttons.A);
            // After the start sound ends, A stops the mower. The script waits for the stop sound
            // to end before A starts it again for cutting.
            d.Until(() => AudioEngine.GetSoundStatus("Mower Engine") == SoundState.Stopped, "the engine to stop", 5);
            seen["10.stopped"] = Player.IsMoworOn();
            d.Until(() => AudioEngine.GetSoundStatus("Mower Stop") == SoundState.Stopped, "the stop sound to end", 5);
            d.Press(Buttons.A);

            // 14: pause and resume; the clock stops while paused
            d.Press(Buttons.Start);
            WaitForMenu(Menus.Pause);
            seen["14.pauseButtons"] = string.Join(",", ButtonNames());
            // The time is taken when the pause menu appears and compared after resuming and two
            // frames.
            TimeSpan paused = Level.GetCurrentTime();
            Stopwatch pause = Stopwatch.StartNew();
            d.Until(() => pause.Elapsed.TotalSeconds > 2, "two seconds");
            Click(0);
            d.Until(() => GameMode == "GamePlay", "the round to resume");
            d.Frames(2);
            seen["14.clockGap"] = (Level.GetCurrentTime() - paused).TotalSeconds;

            CutAllGrass();
            WaitForMenu(Menus.Tally);
            // Whole seconds, cats and final score, which JobTests checks satisfy final = seconds +
            // 30 × cats.
            seen["10.result"] = (int)Level.GetCurrentTime().TotalSeconds + " " + Level.GetNumOfKilledCats() + " " + Level.GetFinalScore();
            seen["10.tally"] = Text("Actual Time") + " " + Text("Cat Math") + " " + Text("Final Penalty") + " " + Text("Final Score Amount");
            seen["10.saved"] = File.Exists(Path.Combine(GameRun.SaveFolder, "Mower", "NormalHighScores.dbs"));
            seen["10.table"] = Table(HighScoresManager.GetNormalHighScoresNames(), HighScoresManager.GetNormalHighScoreValues());

            // 11: tally, highlighted table, after-game menu, play again
            d.Press(Buttons.A);
            WaitForMenu(Menus.AfterGameNormalHighScores);
            seen["11.highlight"] = HighScoresManager.IsHighLighted() + " " + CurrentMenu.GetTexts()[HighScoresManager.GetHighLightIndex()].GetText();
            d.Press(Buttons.A);
            WaitForMenu(Menus.AfterGame);
            seen["11.afterGame"] = string.Join(",", ButtonNames());
            Click(0);
            d.Until(() => GameMode == "GamePlay", "the next round");
            d.Frames(3);
            // A new round in the same mode: the mode, cut percent and active flag.
            seen["11.again"] = Game1.GetGamePlayMode() + " " + Level.GetCutGrassPercent() + " " + Player.IsActive();

            // 14: a cat run over, then options from the pause menu, restart, quit
            d.Press(Buttons.A);
            d.Until(() => Player.IsMoworOn(), "the mower to start", 5);
            MoveCutterTo(Collection("CatCollection").pointSprites[0].Position);
            d.Frames(3);
            // Taken after running over a cat, so restartCats can show the restart clearing kills.
            int killedBeforeRestart = Level.GetNumOfKilledCats();
            d.Press(Buttons.Start);
            WaitForMenu(Menus.Pause);
            Click(2);
            WaitForMenu(Menus.Options);
            d.Press(Buttons.B);
            WaitForMenu(Menus.Pause);
            // From the pause menu, button 1 restarts, button 2 opens options and button 3 quits.
            Click(1);
            d.Until(() => GameMode == "GamePlay", "the restarted round");
            d.Frames(3);
            seen["14.restart"] = Level.GetCurrentTime().TotalSeconds;
            seen["14.restartCats"] = killedBeforeRestart + " " + Level.GetNumOfKilledCats();
            d.Press(Buttons.Start);
            WaitForMenu(Menus.Pause);
            Click(3);
            WaitForMenu(Menus.MainTrial);
            seen["14.quit"] = MenuManager.GetCurrentMenuName() + " " + Player.IsActive();

            // 12: survival, reached by the test making the game paid
            Guide.SimulateTrialMode = false;
            WaitForMenu(Menus.Main);
            StartRound(Menus.GameType, 1);
            seen["12.start"] = Level.GetCurrentTime().TotalSeconds;
            d.Press(Buttons.Start);
            WaitForMenu(Menus.Pause);
            TimeSpan left = Level.GetCurrentTime();
            pause.Restart();
            d.Until(() => pause.Elapsed.TotalSeconds > 2, "two seconds");
            Click(0);
            d.Until(() => GameMode == "GamePlay", "the round to resume");
            d.Frames(2);
            // The survival clock counts down, so the gap is old minus new.
            seen["rule.survivalClockGap"] = (left - Level.GetCurrentTime()).TotalSeconds;
            d.Press(Buttons.A);
            CutAllGrass();
            WaitForMenu(Menus.SurvivalTally);
            seen["12.round1"] = (int)Level.GetCurrentTime().TotalSeconds + " " + Level.GetNumOfKilledCats() + " " + Level.GetPreviousScore() + " " + Level.GetCurrentScore() + " " + Level.GetFinalScore() + " " + Level.GetNextRoundMinutes();
            seen["12.tally1"] = Text("Final Score Math") + " = " + Text("Final Score Amount");
            d.Press(Buttons.A);
            WaitForMenu(Menus.AfterGame);
            // 0.05 minutes is 3 seconds, so the second round runs out of time at once.
            Level.SetNextRoundMinutes(0.05f);
            Click(0);
            d.Until(() => GameMode == "GamePlay", "the second round");
            d.Until(() => MenuManager.GetCurrentMenuName() == Menus.SurvivalTally, "the time to run out");
            WaitForMenu(Menus.SurvivalTally);
            seen["12.end"] = Player.GetSurvivalStatus() + " " + Level.GetPreviousScore() + " " + Level.GetFinalScore();
            seen["12.table"] = TableThenQuit(Menus.AfterGameSurvivalHighScores);

            // 13: weedeater challenge
            StartRound(Menus.GameType, 2);
            // The starting machine and the mower's availability flag.
            seen["13.spawn"] = Player.GetCurrentMachine() + " " + Field<bool>(Player, "mowerAvailable");
            d.Sticks(new Vector2(1, 0), Vector2.Zero);
            // The left stick is held right. The weedeater strafes, so X is measured.
            seen["13.strafeStep"] = Step(() => Player.Main.getPosition(true).X);
            d.Sticks(Vector2.Zero, new Vector2(1, 0));
            seen["13.turnStep"] = Step(() => Field<Vector3>(Player.Main, "rotation").Y);
            d.Sticks(Vector2.Zero, Vector2.Zero);
            d.Press(Buttons.A);
            catsBefore = Collection("CatCollection").GetNumberOfPoints();
            MoveCutterTo(Collection("CatCollection").pointSprites[0].Position);
            d.Frames(3);
            // The weedeater should spare the cat: no kill, no sprite removed, engine on.
            seen["13.cats"] = Level.GetNumOfKilledCats() + " " + (catsBefore - Collection("CatCollection").GetNumberOfPoints()) + " " + Player.IsMoworOn();
            CutAllGrass();
            WaitForMenu(Menus.Tally);
            seen["13.result"] = (int)Level.GetCurrentTime().TotalSeconds + " " + Level.GetFinalScore();
            seen["13.table"] = TableThenQuit(Menus.AfterGameWChallengeHighScores);

            // 15: signing out during play
            StartRound(Menus.GameType, 0);
            // Signing everyone out mid-round should send the game back to the press-start menu.
            Gamer.SignedInGamers.Clear();
            WaitForMenu(Menus.Start);
            d.Frames(3);
            seen["15.signOut"] = GameMode + " " + Player.IsActive() + " " + Gamer.SignedInGamers.Count;

            // 8: quit
            d.Press(Buttons.A);
            WaitForMenu(Menus.Main);
            seen["8.quitClicked"] = true;
            // Button 4 on the main menu quits. If the script keeps running past the thirty frames,
            // it records 8.stillRunning, which Job08 requires to be absent.
            Click(4);
            d.Frames(30);
            seen["8.stillRunning"] = true;
        }
    }
}
