using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Threading;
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
        /// Holds the button, then lets it go, each for at least five frames and a tenth of a
        /// second, so that SDL's event pump sees both.
        /// </summary>
        public void Press(Buttons button)
        {
            VirtualGamePad.SetButton(button, true);
            Hold();
            VirtualGamePad.SetButton(button, false);
            Hold();
        }

        public void Hold()
        {
            Stopwatch clock = Stopwatch.StartNew();
            Frames(5);
            Until(() => clock.Elapsed.TotalSeconds > 0.1, "a tenth of a second");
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
