using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Threading;
using Engine;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Mower.Tests
{
    [CollectionDefinition("Game")]
    public class GameCollection : ICollectionFixture<GameRun>
    {
    }

    /// <summary>
    /// Runs Game1 once, joined as Program.Main joins it, and plays every job through the virtual
    /// pad, recording what the game showed. The saves go to a temporary folder.
    /// </summary>
    public class GameRun : IDisposable
    {
        public static readonly string SaveFolder = Path.Combine(Path.GetTempPath(), "mower-tests-" + Guid.NewGuid());
        public Dictionary<string, object> Seen = new Dictionary<string, object>();
        public Exception Error;

        public GameRun()
        {
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", SaveFolder);
            Thread gameThread = new Thread(() =>
            {
                try
                {
                    using (Game1 game = new Game1())
                    {
                        game.Components.Add(new VirtualGamePad(game));
                        game.Components.Add(new Driver(game, this));
                        game.Run();
                    }
                    Seen["runReturned"] = true;
                }
                catch (Exception e)
                {
                    Error = Error ?? e;
                }
            });
            gameThread.Start();
            gameThread.Join();
        }

        public void Dispose()
        {
            if (Directory.Exists(SaveFolder))
                Directory.Delete(SaveFolder, true);
        }
    }

    /// <summary>
    /// Runs the script on its own thread in lockstep with the game: the game waits in Update while
    /// the script acts, and the script waits while the game plays a frame.
    /// </summary>
    public class Driver : DrawableGameComponent
    {
        private GameRun run;
        private SemaphoreSlim toScript = new SemaphoreSlim(0);
        private SemaphoreSlim toGame = new SemaphoreSlim(0);
        private Thread scriptThread;
        private bool scriptDone;
        private Rectangle? captureArea;
        private int darkPixels;

        public Driver(Game game, GameRun run_)
            : base(game)
        {
            run = run_;
        }

        public override void Update(GameTime gameTime)
        {
            if (scriptThread == null)
            {
                scriptThread = new Thread(() =>
                {
                    toScript.Wait();
                    try { new Script(this, run.Seen).Play(); }
                    catch (Exception e) { run.Error = e; Game.Exit(); }
                    scriptDone = true;
                    toGame.Release();
                });
                scriptThread.IsBackground = true;
                scriptThread.Start();
            }
            if (scriptDone)
            {
                Game.Exit();
                return;
            }
            toScript.Release();
            toGame.Wait();
        }

        public override void Draw(GameTime gameTime)
        {
            if (captureArea == null)
                return;
            Color[] pixels = new Color[captureArea.Value.Width * captureArea.Value.Height];
            GraphicsDevice.GetBackBufferData(captureArea, pixels, 0, pixels.Length);
            darkPixels = Array.FindAll(pixels, pixel => pixel.R < 100).Length;
            captureArea = null;
        }

        /// <summary>
        /// Hands the game one frame, then waits until its next update.
        /// </summary>
        public void Frame()
        {
            toGame.Release();
            toScript.Wait();
        }

        public void Until(Func<bool> condition, string what, double seconds = 30)
        {
            Stopwatch clock = Stopwatch.StartNew();
            while (!condition())
            {
                if (clock.Elapsed.TotalSeconds > seconds)
                    throw new TimeoutException("waited for " + what);
                Frame();
            }
        }

        public void Frames(int count)
        {
            for (int i = 0; i < count; i++)
                Frame();
        }

        /// <summary>
        /// Holds the button until the game has read it down and had an update to act on it, then
        /// lets it go until the game has read it up. The game reads the pad from SDL's last event
        /// pump, which can lie several updates back when the game catches up on lost time.
        /// </summary>
        public void Press(Buttons button)
        {
            VirtualGamePad.SetButton(button, true);
            Until(() => Players.Player1.controller.IsButtonDown(button), button + " to be read down");
            Frame();
            VirtualGamePad.SetButton(button, false);
            Until(() => Players.Player1.controller.IsButtonUp(button), button + " to be read up");
            Frame();
        }

        /// <summary>
        /// Holds the sticks where given until the game has read them and had an update to act on
        /// them; up is positive Y.
        /// </summary>
        public void Sticks(Vector2 left, Vector2 right)
        {
            VirtualGamePad.SetSticks(left, right);
            Until(() => Vector2.Distance(Players.Player1.controller.ThumbSticks.Left, left) < 0.01f &&
                Vector2.Distance(Players.Player1.controller.ThumbSticks.Right, right) < 0.01f, "the sticks to be read");
            Frame();
        }

        /// <summary>
        /// Counts the dark pixels that the next frame drawn has inside the area.
        /// </summary>
        public int DarkPixelsIn(Rectangle area)
        {
            captureArea = area;
            Until(() => captureArea == null, "a frame to be drawn");
            return darkPixels;
        }

        public static T Field<T>(object owner, string name)
        {
            return (T)FieldInfo(owner, name).GetValue(owner as Type == null ? owner : null);
        }

        public static void SetField(object owner, string name, object value)
        {
            FieldInfo(owner, name).SetValue(owner as Type == null ? owner : null, value);
        }

        private static FieldInfo FieldInfo(object owner, string name)
        {
            Type type = owner as Type ?? owner.GetType();
            return type.GetField(name, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static);
        }
    }
}
