using System;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Media;

namespace Mower
{
    /// <summary>
    /// used for regular sounds that don't need additional control
    /// </summary>
    public class Sound
    {
        //the sound
        protected SoundEffect soundEffect;

        //name of the sound
        protected string name;

        public Sound()
        {
        }

        /// <summary>
        /// Without a separate name, the asset path is used as the lookup name.
        /// </summary>
        public Sound(Microsoft.Xna.Framework.Content.ContentManager content, string asset)
        {
            soundEffect = content.Load<SoundEffect>(asset);

            name = asset;
        }

        public Sound(Microsoft.Xna.Framework.Content.ContentManager content, string asset, string name_)
        {
            soundEffect = content.Load<SoundEffect>(asset);

            name = name_;
        }

        public SoundEffect GetSoundEffect()
        {
            return soundEffect;
        }

        public string GetName()
        {
            return name;
        }
    }


    /// <summary>
    /// used for sounds that needs to be controlled, control is data heavy
    /// </summary>
    public class SuperSound : Sound
    {
        //the instance for the player
        private SoundEffectInstance seInstance;

        private bool isFadingOut = false;
        private bool isFadingIn = false;
        private string transitionSound;
        private bool isSetToTransition = false;

        //variables for fading
        private TimeSpan soundStartingTime;
        private TimeSpan fadeStart;
        private TimeSpan fadeLength;

        /// <summary>
        /// This is both the fade in target and the scale for fade out.
        /// </summary>
        private float regularVolume = 1.0f;

        public SuperSound(Microsoft.Xna.Framework.Content.ContentManager content, string asset)
        {
            soundEffect = content.Load<SoundEffect>(asset);
            seInstance = soundEffect.CreateInstance();

            name = asset;
        }

        public SuperSound(Microsoft.Xna.Framework.Content.ContentManager content, string asset, string name_)
        {
            soundEffect = content.Load<SoundEffect>(asset);
            seInstance = soundEffect.CreateInstance();
            name = name_;
        }

        public SoundEffectInstance GetSEInstance()
        {
            return seInstance;
        }

        public void UpdateVolume()
        {
        }

        //check if fading out
        public bool IsFadingOut()
        {
            return isFadingOut;
        }

        //set so that the sound will start fading out
        public void FadeOut(TimeSpan currentTime, TimeSpan length)
        {
            // Fade in and fade out share fadeStart and fadeLength, so starting one cancels the
            // other.
            fadeStart = currentTime;
            fadeLength = length;
            
            isFadingOut = true;
            isFadingIn = false;
        }

        //stop fading out
        public void StopFadingOut()
        {
            isFadingOut = false;
        }

        //check for fading in
        public bool IsFadingIn()
        {
            return isFadingIn;
        }

        //set so the sound will start fading in
        public void FadeIn(TimeSpan currentTime, TimeSpan length)
        {
            fadeStart = currentTime;
            fadeLength = length;
            isFadingIn = true;
            isFadingOut = false;

            // A fade starts from silence only when the volume is exactly full. Any other level is
            // kept as the starting point.
            if (seInstance.Volume == 1.0f)
                seInstance.Volume = 0.0f;

            Play(currentTime);
        }

        //stop fading in
        public void StopFadingIn()
        {
            isFadingIn = false;
        }

        //get how long it takes to fade
        public TimeSpan GetFadeLength()
        {
            return fadeLength;
        }

        //get when the fade started
        public TimeSpan GetFadeStart()
        {
            return fadeStart;
        }

        //get fadeout amount
        public float GetFadeOutAmount(Microsoft.Xna.Framework.GameTime gameTime)
        {
            // Gives regularVolume × (length − elapsed) / length. For example, a 2 s fade, 0.5 s
            // in, at volume 0.8 gives 0.75 × 0.8 = 0.6.
            float amount = (float)gameTime.TotalRealTime.TotalSeconds - (float)GetFadeStart().TotalSeconds;
            amount = (float)GetFadeLength().TotalSeconds - amount;
            // A zero fade length divides by zero and gives a non-finite level.
            amount /= (float)GetFadeLength().TotalSeconds;

            amount *= regularVolume;

            return amount;
        }

        //get fadein amount
        public float GetFadeInAmount(Microsoft.Xna.Framework.GameTime gameTime)
        {
            // Gives regularVolume × elapsed / length. For example, 1 s into a 4 s fade at volume 1
            // gives 0.25.
            float amount = (float)gameTime.TotalRealTime.TotalSeconds - (float)GetFadeStart().TotalSeconds;
            amount /= (float)GetFadeLength().TotalSeconds;

            amount *= regularVolume;
            
            return amount;
        }

        //set a transition
        public void SetToTransition(string transitionTo, TimeSpan length)
        {
            isSetToTransition = true;
            // Shares fadeLength with FadeOut and FadeIn, so setting a transition changes the
            // length of a running fade.
            fadeLength = length;
            transitionSound = transitionTo;
        }

        //get transition
        public string GetTransitionTo()
        {
            return transitionSound;
        }

        //check if the sound is set for transition
        public bool IsSetToTransition()
        {
            return isSetToTransition;
        }

        //seconds left until the sound ends
        public double SecondsLeft(TimeSpan currentTime)
        {
            return soundEffect.Duration.TotalSeconds - (currentTime.TotalSeconds - soundStartingTime.TotalSeconds);
        }

        //play the sound
        public void Play(TimeSpan currentTime)
        {
            seInstance.Play();
            // The start time is recorded for the transition check, using the same real-time clock
            // as the fades.
            soundStartingTime = currentTime;
        }

        //set volume
        public void SetVolume(float volume)
        {
            regularVolume = volume;
        }

        public float GetRegularVolume()
        {
            return regularVolume;
        }

        //reset fades
        public void ResetFades()
        {
            // Clears the fade flags and the pending transition together.
            isFadingIn = false;
            isFadingOut = false;
            isSetToTransition = false;
        }
    }


    /// <summary>
    /// Used for music
    /// </summary>
    public class Music
    {
        private Song song;

        private string name;

        public Music(Microsoft.Xna.Framework.Content.ContentManager content, string asset)
        {
            song = content.Load<Song>(asset);

            name = asset;
        }

        public Music(Microsoft.Xna.Framework.Content.ContentManager content, string asset, string name_)
        {
            song = content.Load<Song>(asset);

            name = name_;
        }

        public Song GetSong()
        {
            return song;
        }

        public string GetName()
        {
            return name;
        }

        /// <summary>
        /// MediaPlayer plays one song at a time, so this replaces whatever song is playing.
        /// </summary>
        public void Play()
        {
            MediaPlayer.Play(song);
        }
    }
}
