using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Media;

namespace Mower
{
    /// <summary>
    /// Keeps every loaded sound, looping sound and song in lists, and looks each one up by name
    /// with a linear search. The first match wins.
    /// </summary>
    public static class AudioEngine
    {
        static private List<Sound> Sounds = new List<Sound>();
        static private List<SuperSound> SuperSounds = new List<SuperSound>();
        static private List<Music> Songs = new List<Music>();

        //creates a new sounnd and adds it to the library
        public static void CreateNewSound(ContentManager content, string asset, string name, bool looped)
        {
            // The looped argument is not passed on here.
            Sound sound = new Sound(content, asset, name);
            Sounds.Add(sound);
        }

        //creates a new SuperSound (which can loop) though they are much more memory expensive
        public static void CreateNewSuperSound(ContentManager content, string asset, string name, bool looped)
        {
            SuperSound sound = new SuperSound(content, asset, name);
            // Looping is set on this sound's single instance, so it lasts for every later play.
            sound.GetSEInstance().IsLooped = looped;
            SuperSounds.Add(sound);
        }

        //create a new song and add it to the library
        public static void CreateNewSong(ContentManager content, string asset, string name)
        {
            Music song = new Music(content, asset, name);

            Songs.Add(song);
        }

        //play a regular sound
        public static void PlaySound(string name)
        {
            // An unknown name gives null here, and the call then throws.
            GetSoundFromName(name).GetSoundEffect().Play();
        }

        //play a supersound
        public static void PlaySuperSound(string name, GameTime gameTime)
        {
            // Volume is set to regularVolume before playing, which overrides any fade level left
            // over.
            GetSuperSoundFromName(name).GetSEInstance().Volume = GetSuperSoundFromName(name).GetRegularVolume();
            GetSuperSoundFromName(name).Play(gameTime.TotalRealTime);
        }

        //play a song
        public static void PlayMusic(string name)
        {
            // Every song with this name is played in turn. Each MediaPlayer.Play replaces the song
            // before it, so the last match is the one heard.
            foreach (Music music in Songs)
            {
                if (music.GetName() == name)
                {
                    music.Play();
                }
            }
        }

        //gets a sound from its name
        private static Sound GetSoundFromName(string name)
        {
            foreach (Sound sound in Sounds)
            {
                if (sound.GetName() == name)
                    return sound;
            }

            return null;
        }

        //gets a supersound from its name
        private static SuperSound GetSuperSoundFromName(string name)
        {
            foreach (SuperSound sound in SuperSounds)
            {
                if (sound.GetName() == name)
                    return sound;
            }

            return null;
        }

        //sets the music volume
        public static void SetMusicVolume(float volume)
        {
            // MediaPlayer.Volume covers songs only. SoundEffect.MasterVolume below covers all
            // sound effects.
            MediaPlayer.Volume = volume;
        }

        //sets the sound volume
        public static void SetMasterVolume(float volume)
        {
            SoundEffect.MasterVolume = volume;
        }

        //sets the volume of a supersound
        public static void SetSoundVolume(string name, float volume)
        {
            // This sets the fade target and cap, not the instance's current volume.
            GetSuperSoundFromName(name).SetVolume(volume);
        }

        //starts a supersound fading out
        public static void SoundFadeOut(string name, TimeSpan currentTime, TimeSpan length)
        {
            SuperSound sound = GetSuperSoundFromName(name);
            sound.FadeOut(currentTime, length);
            
        }

        //starts a supersound fading in
        public static void SoundFadeIn(string name, TimeSpan currentTime, TimeSpan length)
        {
            SuperSound sound = GetSuperSoundFromName(name);
            sound.FadeIn(currentTime, length);
        }

        //does a transition from one supersound to another
        public static void SoundFadeTransition(string name, string transitionTo, TimeSpan currentTime, TimeSpan length)
        {
            // Fade out runs before fade in. Each call sets flags on its own sound, so the two
            // names should differ.
            SoundFadeOut(name, currentTime, length);
            SoundFadeIn(transitionTo, currentTime, length);
        }

        //set up a transition in advance
        public static void SetToTransitionTo(string name, string tansitionTo, TimeSpan length)
        {
            SuperSound sound = GetSuperSoundFromName(name);
            sound.SetToTransition(tansitionTo, length);
        }

        //gets a sound's status
        public static SoundState GetSoundStatus(string name)
        {
            return GetSuperSoundFromName(name).GetSEInstance().State;
        }

        //tells if a sound is fading out
        public static bool IsSoundFadingOut(string name)
        {
            return GetSuperSoundFromName(name).IsFadingOut();
        }

        //update loop
        public static void Update(GameTime gametime)
        {
            float amount;
            // Fades only move while the instance is playing. A paused or stopped sound keeps its
            // fade flags.
            foreach (SuperSound sound in SuperSounds)
            {
                if (sound.IsFadingOut() && sound.GetSEInstance().State == SoundState.Playing)
                {
                    amount = sound.GetFadeOutAmount(gametime);

                    // The fade ends when the level drops below zero. The sound stops and its
                    // volume is set back to regularVolume, so its next play is not silent.
                    if (amount < 0.0f)
                    {
                        sound.GetSEInstance().Stop();
                        sound.GetSEInstance().Volume = sound.GetRegularVolume();
                        sound.StopFadingOut();
                        sound.ResetFades();
                    }
                    else
                        sound.GetSEInstance().Volume = amount;
                }

                if (sound.IsFadingIn() && sound.GetSEInstance().State == SoundState.Playing)
                {
                    amount = sound.GetFadeInAmount(gametime);

                    // The level is capped at regularVolume, so a fade in never ends above the set
                    // volume.
                    if (amount > sound.GetRegularVolume())
                    {
                        sound.GetSEInstance().Volume = sound.GetRegularVolume();
                        sound.StopFadingIn();
                        sound.ResetFades();
                    }
                    else
                        sound.GetSEInstance().Volume = amount;
                }

                if (sound.IsSetToTransition())
                {
                    // The transition fires once the time left to play is under the fade length,
                    // for example 1.5 s left with a 2 s fade gives -0.5.
                    if (sound.SecondsLeft(gametime.TotalRealTime) - sound.GetFadeLength().TotalSeconds < 0.0f)
                    {
                        // Clears isSetToTransition so the transition fires only once, before the
                        // fade out it starts is set.
                        sound.ResetFades();
                        AudioEngine.SoundFadeTransition(sound.GetName(), sound.GetTransitionTo(), gametime.TotalRealTime, sound.GetFadeLength());
                    }
                }
            }
        }

        //stops all sounds
        public static void StopAllSounds()
        {
            // Only looping sounds can be stopped here. Fire-and-forget sounds play to their end.
            foreach (SuperSound sound in SuperSounds)
            {
                sound.GetSEInstance().Stop();
            }
        }
    }
}
