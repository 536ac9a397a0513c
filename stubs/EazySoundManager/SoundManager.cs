// Stand-in for EazySoundManager's SoundManager: keeps which music and sounds play, by id; nothing is heard.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace EazyTools.SoundManager
{
    /// <summary>
    /// Made on first use as a hidden object kept across scene loads. Playing music stops the other
    /// music; a clip that does not loop ends after its length in game time; a scene load stops what is
    /// not persistent. Stopped or ended audio is forgotten (GetAudio gives null).
    /// </summary>
    public class SoundManager : MonoBehaviour
    {
        private static SoundManager instance;
        private static readonly Dictionary<int, Audio> audios = new Dictionary<int, Audio>();

        public static float globalMusicVolume { get; set; } = 1f;
        public static float globalSoundsVolume { get; set; } = 1f;

        public static GameObject gameobject => Instance.gameObject;

        private static SoundManager Instance
        {
            get
            {
                if (instance == null)
                {
                    audios.Clear();
                    var go = new GameObject("SoundManager");
                    DontDestroyOnLoad(go);
                    instance = go.AddComponent<SoundManager>();
                }
                return instance;
            }
        }

        /// <summary>
        /// The three fade lengths are ignored here: other music stops and the new music plays at
        /// its full volume at once, whereas EazySoundManager fades the old music out and the new
        /// one in over those seconds.
        /// </summary>
        public static int PlayMusic(AudioClip clip, float volume, bool loop, bool persist, float fadeInSeconds, float fadeOutSeconds, float currentMusicfadeOutSeconds)
        {
            foreach (var other in Find(a => a.audioType == Audio.AudioType.Music))
            {
                other.Stop();
            }
            return Play(new Audio(Audio.AudioType.Music, clip, loop, persist, volume));
        }

        public static int PlaySound(AudioClip clip)
        {
            return PlaySound(clip, 1f);
        }

        public static int PlaySound(AudioClip clip, float volume)
        {
            return Play(new Audio(Audio.AudioType.Sound, clip, false, false, volume));
        }

        public static Audio GetAudio(int audioID)
        {
            audios.TryGetValue(audioID, out var audio);
            return audio;
        }

        public static Audio GetMusicAudio(AudioClip audioClip)
        {
            var found = Find(a => a.audioType == Audio.AudioType.Music && a.clip == audioClip);
            return found.Count > 0 ? found[0] : null;
        }

        /// <summary>
        /// musicFadeOutSeconds is ignored in this stub, so music stops at once instead of fading
        /// out over that time as in EazySoundManager.
        /// </summary>
        public static void StopAll(float musicFadeOutSeconds)
        {
            StopAllMusic();
            StopAllSounds();
        }

        public static void StopAllMusic()
        {
            foreach (var audio in Find(a => a.audioType == Audio.AudioType.Music))
            {
                audio.Stop();
            }
        }

        public static void StopAllSounds()
        {
            foreach (var audio in Find(a => a.audioType != Audio.AudioType.Music))
            {
                audio.Stop();
            }
        }

        internal static void Forget(Audio audio)
        {
            audios.Remove(audio.audioID);
        }

        private static int Play(Audio audio)
        {
            _ = Instance;
            audios[audio.audioID] = audio;
            audio.Play();
            return audio.audioID;
        }

        private static List<Audio> Find(System.Predicate<Audio> match)
        {
            var found = new List<Audio>();
            foreach (var audio in audios.Values)
            {
                if (match(audio))
                {
                    found.Add(audio);
                }
            }
            return found;
        }

        private void Awake()
        {
            SceneManager.sceneLoaded += OnSceneLoaded;
        }

        private void OnDestroy()
        {
            SceneManager.sceneLoaded -= OnSceneLoaded;
        }

        private void OnSceneLoaded(Scene scene, LoadSceneMode mode)
        {
            foreach (var audio in Find(a => !a.persist))
            {
                audio.Stop();
            }
        }

        private void Update()
        {
            foreach (var audio in Find(a => a.IsPlaying))
            {
                audio.Advance(Time.deltaTime);
            }
        }
    }
}
