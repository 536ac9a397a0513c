// Stand-in for EazySoundManager's Audio: one playing clip's state (volume, loop, persist, playing, paused); nothing is heard.
using UnityEngine;

namespace EazyTools.SoundManager
{
    public class Audio
    {
        public enum AudioType
        {
            Music, Sound, UISound
        }

        private static int nextID;

        /// <summary>Seconds of the clip played so far.</summary>
        private float time;

        internal Audio(AudioType audioType, AudioClip clip, bool loop, bool persist, float volume)
        {
            audioID = nextID++;
            this.audioType = audioType;
            this.clip = clip;
            this.loop = loop;
            this.persist = persist;
            this.volume = volume;
        }

        public int audioID { get; private set; }
        public AudioType audioType { get; private set; }
        public AudioClip clip { get; set; }
        public float volume { get; private set; }
        public bool loop { get; set; }
        public bool persist { get; set; }
        public bool IsPlaying { get; private set; }
        public bool Paused { get; private set; }

        /// <summary>
        /// Starts the clip from the beginning.
        /// </summary>
        public void Play()
        {
            time = 0f;
            IsPlaying = true;
            Paused = false;
        }

        /// <summary>
        /// Ends it; the manager forgets it.
        /// </summary>
        public void Stop()
        {
            IsPlaying = false;
            Paused = false;
            SoundManager.Forget(this);
        }

        public void Pause()
        {
            if (IsPlaying)
            {
                IsPlaying = false;
                Paused = true;
            }
        }

        public void Resume()
        {
            if (Paused)
            {
                IsPlaying = true;
                Paused = false;
            }
        }

        /// <summary>
        /// Takes the new volume at once.
        /// </summary>
        public void SetVolume(float volume, float fadeSeconds)
        {
            this.volume = volume;
        }

        internal void Advance(float deltaTime)
        {
            time += deltaTime;
            if (!loop && (clip == null || time >= clip.length))
            {
                Stop();
            }
        }
    }
}
