// Stand-in for UnityEngine.AudioClip and AudioSource: clips have a name and length; a source keeps what it plays.
using System.Collections.Generic;

namespace UnityEngine
{
    public class AudioClip : Object
    {
        /// <summary>Seconds; 0 for a blank clip (then a playing source plays until stopped).</summary>
        public float length { get; set; }
        public int frequency { get; set; } = 44100;
        public int channels { get; set; } = 2;
        public int samples => (int)(length * frequency);
    }

    public class AudioSource : Behaviour
    {
        private bool playing;
        private bool paused;
        private float startTime;

        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1f;
        public float pitch { get; set; } = 1f;
        public bool loop { get; set; }
        public bool mute { get; set; }
        public bool playOnAwake { get; set; } = true;
        public float spatialBlend { get; set; }
        public int priority { get; set; } = 128;

        /// <summary>Clips given to PlayOneShot, in order.</summary>
        public List<AudioClip> OneShots { get; } = new List<AudioClip>();

        /// <summary>Playing until stopped, or until the clip's length of game time has passed (not looping).</summary>
        public bool isPlaying =>
            playing && !paused && (loop || clip == null || clip.length <= 0f || Time.time - startTime < clip.length / System.Math.Max(pitch, 0.01f));

        public float time
        {
            get => playing ? Time.time - startTime : 0f;
            set => startTime = Time.time - value;
        }

        public void Play()
        {
            playing = true;
            paused = false;
            startTime = Time.time;
        }

        public void Play(ulong delay) => Play();

        public void PlayDelayed(float delay)
        {
            Play();
            startTime += delay;
        }

        public void Stop()
        {
            playing = false;
            paused = false;
        }

        public void Pause() => paused = true;

        public void UnPause() => paused = false;

        public void PlayOneShot(AudioClip clip) => OneShots.Add(clip);

        public void PlayOneShot(AudioClip clip, float volumeScale) => OneShots.Add(clip);
    }
}
