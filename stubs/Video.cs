// Stand-in for XNA's video decoder (Video, VideoPlayer), which MonoGame DesktopGL lacks. A video
// asset carries only its length; playing it shows a blank frame for that much real time.
using System;
using System.Diagnostics;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace Microsoft.Xna.Framework.Media
{
    public class Video
    {
        public TimeSpan Duration { get; internal set; }
        internal GraphicsDevice GraphicsDevice;
    }

    public class VideoPlayer : IDisposable
    {
        private Video video;
        private Stopwatch clock = new Stopwatch();
        private Texture2D frame;

        public MediaState State
        {
            get { return clock.IsRunning && clock.Elapsed < video.Duration ? MediaState.Playing : MediaState.Stopped; }
        }

        public void Play(Video video_)
        {
            video = video_;
            clock.Restart();
        }

        public Texture2D GetTexture()
        {
            if (frame == null)
                frame = new Texture2D(video.GraphicsDevice, 1, 1);
            return frame;
        }

        public void Dispose()
        {
            clock.Stop();
            if (frame != null)
                frame.Dispose();
        }
    }
}

namespace Microsoft.Xna.Framework.Content
{
    /// <summary>
    /// Reads a video asset: its length in milliseconds.
    /// </summary>
    public class VideoReader : ContentTypeReader<Microsoft.Xna.Framework.Media.Video>
    {
        protected override Microsoft.Xna.Framework.Media.Video Read(ContentReader input, Microsoft.Xna.Framework.Media.Video existingInstance)
        {
            Microsoft.Xna.Framework.Media.Video video = new Microsoft.Xna.Framework.Media.Video();
            video.Duration = TimeSpan.FromMilliseconds(input.ReadInt32());
            video.GraphicsDevice = ((IGraphicsDeviceService)input.ContentManager.ServiceProvider.GetService(typeof(IGraphicsDeviceService))).GraphicsDevice;
            return video;
        }
    }
}
