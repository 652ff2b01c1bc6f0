/*
 * Static registry of the game's sounds and music. Effects are SoundEffectInstance objects keyed by
 * alias in soundBank, and songs are Song objects in musicBank; LoadSounds and LoadMusic fill both
 * from the Sound/ content folder. An alias that has not been loaded plays nothing. Most effect
 * calls play only when MainPage.settingArray[0] is 0, and music calls only when settingArray[1] is
 * 0, though some overloads skip the check. Loading one asset under several aliases gives each
 * alias its own instance, which lets AudioEffect and PlayEffect overlap copies of one sound.
 */
#region Using Statements
using System;
using System.Collections.Generic;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Media;
#endregion

namespace Shared
{
    public class AudioManager 
    {
        #region Fields

        private static readonly string soundAssetLocation = "Sound/";

        /// <summary>
        /// One instance per alias, so each alias carries a single playback at a time.
        /// </summary>
        public static Dictionary<string, SoundEffectInstance> soundBank = new Dictionary<string, SoundEffectInstance>();
        public static Dictionary<string, Song> musicBank = new Dictionary<string, Song>();

        private static AudioManager audioManager = null;

        #endregion fields

        #region Properties

        public static AudioManager Instance
        {
            get
            {
                return audioManager;
            }
        }

        #endregion

        /// <summary>
        /// The asset is loaded and the instance created before the alias check, so a duplicate
        /// alias keeps its first instance and the new one is dropped.
        /// </summary>
        public static void LoadSound(String contentName, String alias, ContentManager contentManager)
        {
            SoundEffectInstance sound_instance = contentManager.Load<SoundEffect>(soundAssetLocation + contentName).CreateInstance();
            if (!soundBank.ContainsKey(alias))
            {
                soundBank.Add(alias, sound_instance);
            }
        }
        public static void LoadSong(String contentName, String alias, ContentManager contentManager)
        {
            Song _song = contentManager.Load<Song>(soundAssetLocation + contentName);
            if (!musicBank.ContainsKey(alias))
            {
                musicBank.Add(alias, _song);
            }
        }
        /// <summary>
        /// Numbered aliases of one asset, such as match1 to match3 or coin1 to coin3, are separate
        /// instances that callers pick by suffix to overlap plays.
        /// </summary>
        public static void LoadSounds(ContentManager contentManager)
        {
            LoadSound("click", "click", contentManager);

            LoadSound("match", "match1", contentManager);
            LoadSound("match", "match2", contentManager);
            LoadSound("match", "match3", contentManager);


            LoadSound("TNT", "TNT0", contentManager);
            LoadSound("TNT", "TNT1", contentManager);
            LoadSound("TNT", "TNT2", contentManager);

            LoadSound("star_earn", "star_earn", contentManager);
            LoadSound("TNTBig", "TNTBig", contentManager);

            LoadSound("pet_collect", "pet1", contentManager);
            LoadSound("pet_collect", "pet2", contentManager);
            LoadSound("pet_collect", "pet3", contentManager);

            LoadSound("rocket", "rocket", contentManager);

            LoadSound("sound_tool_same", "sound_tool_same", contentManager);
            LoadSound("MagnetShoot", "MagnetShoot", contentManager);

            LoadSound("Missle", "Missle", contentManager);
            LoadSound("Missle1", "Missle1", contentManager);
            LoadSound("Missle1", "Missle2", contentManager);
            LoadSound("BubbleCrush", "BubbleCrush", contentManager);

            LoadSound("ring", "ring", contentManager);
            LoadSound("fly_target", "collect1", contentManager);
            LoadSound("fly_target", "collect2", contentManager);
            LoadSound("fly_target", "collect3", contentManager);
            LoadSound("fly_target", "collect4", contentManager);

            LoadSound("GenBomb", "special0", contentManager);
            LoadSound("GenBomb", "special1", contentManager);
            LoadSound("GenBomb", "special2", contentManager);
            LoadSound("GenBomb", "special3", contentManager);

            LoadSound("win", "win", contentManager);
            LoadSound("failed", "failed", contentManager);

            LoadSound("sound_star1", "achieve_star1", contentManager);
            LoadSound("sound_star2", "achieve_star2", contentManager);
            LoadSound("sound_star3", "achieve_star3", contentManager);

            LoadSound("bricks", "bricks1", contentManager);
            LoadSound("bricks", "bricks2", contentManager);
            LoadSound("bricks", "bricks3", contentManager);

            LoadSound("3_webCreated", "web_create", contentManager);
            LoadSound("power_select", "power_select", contentManager);
            LoadSound("merge", "merge", contentManager);

            LoadSound("glass2", "butterfly_glass", contentManager);

            LoadSound("all_blast_start", "all_blast_start", contentManager);
            LoadSound("all_blast", "all_blast", contentManager);
            LoadSound("glass", "ice1", contentManager);
            LoadSound("glass", "ice2", contentManager);
            LoadSound("glass", "ice3", contentManager);
            LoadSound("crystal", "crystal", contentManager);
            LoadSound("shuffle", "shuffle", contentManager);
            LoadSound("hammer", "hammer", contentManager);
            LoadSound("special", "special", contentManager);
            LoadSound("create_special", "create_special", contentManager);

            LoadSound("coin", "coin1", contentManager);
            LoadSound("coin", "coin2", contentManager);
            LoadSound("coin", "coin3", contentManager);

            LoadSound("4_web", "web1", contentManager);
            LoadSound("4_web", "web2", contentManager);
            LoadSound("4_web", "web3", contentManager);


            LoadSound("wrong_piece", "wrong_piece", contentManager);
            LoadSound("colored_brick", "colored_brick1", contentManager);
            LoadSound("colored_brick", "colored_brick2", contentManager);
            LoadSound("colored_brick", "colored_brick3", contentManager);
            LoadSound("cool", "achieve0", contentManager);
            LoadSound("amazing", "achieve1", contentManager);
            LoadSound("exciting", "achieve2", contentManager);
            LoadSound("wonderful", "achieve3", contentManager);
            LoadSound("incredible", "achieve4", contentManager);
            LoadSound("sound_happy_succ", "success", contentManager);
        }
        public static void LoadMusic(ContentManager contentManager)
        {
            LoadSong("bg", "bg", contentManager);
        }

        /// <summary>
        /// Returns null instead of throwing for an unknown alias.
        /// </summary>
        public SoundEffectInstance this[string soundName]
        {
            get
            {
                if (soundBank.ContainsKey(soundName))
                {
                    return soundBank[soundName];
                }
                else
                {
                    return null;
                }
            }
        }

        #region Public Methods

        /// <summary>
        /// Plays only when settingArray[0] is 0 and the alias exists; unknown aliases are ignored.
        /// </summary>
        public static void PlaySound(string soundName)
        {
            if (MainPage.settingArray[0] == 0)
            {
                if (soundBank.ContainsKey(soundName))
                {
                    soundBank[soundName].Play();
                }
            }
        }
        /// <summary>
        /// A looping effect used as music, so it is gated by settingArray[1] instead of
        /// settingArray[0]. The loop flag is written only when it differs.
        /// </summary>
        public static void PlayMusicAsEffect(String soundName, bool isLooped)
        {
            if (MainPage.settingArray[1] == 0)
            {
                if (soundBank.ContainsKey(soundName))
                {
                    if (soundBank[soundName].IsLooped != isLooped)
                    {
                        soundBank[soundName].IsLooped = isLooped;
                    }
                    soundBank[soundName].Play();
                }
            }
        }
        /// <summary>
        /// Unlike the one-argument overload, it does not check settingArray, so it plays even when
        /// effects are turned off.
        /// </summary>
        public static void PlaySound(string soundName, bool isLooped)
        {
            if (soundBank.ContainsKey(soundName))
            {
                if (soundBank[soundName].IsLooped != isLooped)
                {
                    soundBank[soundName].IsLooped = isLooped;
                }
                soundBank[soundName].Play();
            }
        }
        /// <summary>
        /// True only when effects are on, the alias exists and its instance is playing; every other
        /// case returns false.
        /// </summary>
        public static bool ReturnSoundState(String soundName)
        {
            if (MainPage.settingArray[0] == 0)
            {
                if (soundBank.ContainsKey(soundName))
                {
                    if (soundBank[soundName].State == SoundState.Playing)
                    {
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }
                else
                {
                    return false;
                }
            }
            else
            {
                return false;
            }
        }
        /// <summary>
        /// Picks the first idle one of effectName, effectName1 and effectName2 (the int is appended
        /// as text), so up to three copies can overlap. If x is playing and x1 is idle, x1 plays;
        /// if all three are playing, x is played again. When effects are off every check returns
        /// false, and the final PlaySound refuses as well.
        /// </summary>
        public static void PlayEffect(String effectName)
        {
            if (ReturnSoundState(effectName))
            {
                if (ReturnSoundState(effectName + 1))
                {
                    if (ReturnSoundState(effectName + 2))
                    {
                        PlaySound(effectName);
                    }
                    else
                    {
                        PlaySound(effectName + 2);
                    }
                }
                else
                {
                    PlaySound(effectName + 1);
                }
            }
            else
            {
                PlaySound(effectName);
            }


        }

        /// <summary>
        /// The volume stays on the shared instance, so later plays through the other overloads keep
        /// it. There is no settings check.
        /// </summary>
        public static void PlaySound(string soundName, bool isLooped, float volume)
        {
            {
                if (soundBank.ContainsKey(soundName))
                {
                    if (soundBank[soundName].IsLooped != isLooped)
                    {
                        soundBank[soundName].IsLooped = isLooped;
                    }
                    soundBank[soundName].Volume = volume;
                    soundBank[soundName].Play();
                }
            }
        }

        public static void StopSound(string soundName)
        {
            if (soundBank.ContainsKey(soundName))
            {
                soundBank[soundName].Stop();
            }
        }

        /// <summary>
        /// Stops every instance that is playing or paused.
        /// </summary>
        public static void StopSounds()
        {
            foreach (SoundEffectInstance _soundEffect in soundBank.Values)
            {
                if (_soundEffect.State != SoundState.Stopped)
                {
                    _soundEffect.Stop();
                }
            }
        }
        /// <summary>
        /// When resumeSounds is true, every paused instance resumes; when it is false, every
        /// playing instance pauses. Instances in other states are left alone.
        /// </summary>
        public static void PauseResumeSounds(bool resumeSounds)
        {
            SoundState desiredSoundState = resumeSounds ? SoundState.Paused : SoundState.Playing;
            foreach (SoundEffectInstance s in soundBank.Values)
            {
                if (s.State == desiredSoundState)
                {
                    if (resumeSounds)
                        s.Resume();
                    else
                        s.Pause();
                }
            }
        }

        /// <summary>
        /// MediaPlayer.GameHasControl is false while the user's own music holds the player, and the
        /// game then leaves the player alone. The current song is stopped before the new one
        /// starts. The two listed exceptions are swallowed, which leaves music off. The volume is
        /// reset to 0.75 on each call.
        /// </summary>
        public static void PlayMusic(string musicSoundName, bool isRepeat)
        {
            if (MainPage.settingArray[1] == 0)
            {
                {
                    if (MediaPlayer.GameHasControl)
                    {
                        if (musicBank.ContainsKey(musicSoundName))
                        {
                            if (MediaPlayer.State != MediaState.Stopped)
                            {
                                MediaPlayer.Stop();
                            }
                            try
                            {
                                MediaPlayer.Play(musicBank[musicSoundName]);
                                MediaPlayer.IsRepeating = isRepeat;
                                MediaPlayer.Volume=0.75f;
                            }
                            catch (UnauthorizedAccessException)
                            { }
                            catch (InvalidOperationException)
                            { }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Same as PlayMusic, except that MediaPlayer.Volume is left unchanged.
        /// </summary>
        public static void PlayBackgroundMusic(string musicSoundName, bool isRepeat)
        {
            if (MainPage.settingArray[1] == 0)
            {
                if (MediaPlayer.GameHasControl)
                {
                    if (musicBank.ContainsKey(musicSoundName))
                    {
                        if (MediaPlayer.State != MediaState.Stopped)
                        {
                            MediaPlayer.Stop();
                        }
                        try
                        {
                            MediaPlayer.Play(musicBank[musicSoundName]);
                            MediaPlayer.IsRepeating = isRepeat;
                        }
                        catch (UnauthorizedAccessException)
                        { }
                        catch (InvalidOperationException)
                        { }
                    }
                }
            }
        }
        /// <summary>
        /// Not gated by settings, so it also stops music that was started before the setting
        /// changed.
        /// </summary>
        public static void StopMusic()
        {
            if (MediaPlayer.GameHasControl)
            {
                if (MediaPlayer.State != MediaState.Stopped)
                {
                    MediaPlayer.Stop();
                }
            }
        }

        #endregion
    }
}
