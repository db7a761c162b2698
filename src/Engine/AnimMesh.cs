using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace Engine.SkinnedAnimation
{
    public enum AnimMode
    {
        PLAY_ONCE,
        PLAY_LOOP
    }

    /// <summary>
    /// An animated model. Its clips and their lengths come from the model's tag; a clip the model
    /// does not have lasts no time.
    /// </summary>
    public class AnimMesh : Entity
    {
        private static List<AnimMesh> animMeshes = new List<AnimMesh>();

        private Model model;
        private Dictionary<string, TimeSpan> clips = new Dictionary<string, TimeSpan>();
        private TimeSpan clipLength;
        private TimeSpan clipTime;
        private AnimMode mode;
        private float speed;
        private bool animating;

        public AnimMesh()
        {
            animMeshes.Add(this);
        }

        public void LoadModel(ContentManager content, string asset)
        {
            model = content.Load<Model>(asset);
            if (model.Tag is Dictionary<string, TimeSpan>)
                clips = (Dictionary<string, TimeSpan>)model.Tag;
        }

        /// <summary>
        /// Starts the clip from its beginning; speed scales how fast it plays.
        /// </summary>
        public void PlayAnimClip(string name, AnimMode mode_, float speed_)
        {
            clips.TryGetValue(name, out clipLength);
            clipTime = TimeSpan.Zero;
            mode = mode_;
            speed = speed_;
            animating = true;
        }

        public void StopClip()
        {
            animating = false;
        }

        public bool IsAnimating()
        {
            return animating;
        }

        /// <summary>
        /// Advances every playing clip. A clip played once stops at its end; a looped one wraps.
        /// </summary>
        public static void Update(GameTime gameTime)
        {
            foreach (AnimMesh mesh in animMeshes)
            {
                if (!mesh.animating)
                    continue;
                mesh.clipTime += TimeSpan.FromTicks((long)(gameTime.ElapsedGameTime.Ticks * mesh.speed));
                if (mesh.clipTime >= mesh.clipLength)
                {
                    if (mesh.mode == AnimMode.PLAY_ONCE)
                        mesh.animating = false;
                    else if (mesh.clipLength > TimeSpan.Zero)
                        mesh.clipTime = TimeSpan.FromTicks(mesh.clipTime.Ticks % mesh.clipLength.Ticks);
                    else
                        mesh.clipTime = TimeSpan.Zero;
                }
            }
        }
    }
}
