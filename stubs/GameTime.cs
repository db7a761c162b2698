// Stand-in for XNA 3.1's GameTime.TotalRealTime, which MonoGame dropped: the real time since the
// clock was first read, as the game starts.
using System;
using System.Diagnostics;
using Microsoft.Xna.Framework;

public static class GameTimeRealTime
{
    private static Stopwatch clock = Stopwatch.StartNew();

    extension(GameTime gameTime)
    {
        public TimeSpan TotalRealTime
        {
            get { return clock.Elapsed; }
        }
    }
}
