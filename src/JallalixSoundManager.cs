/*
 * Wraps the static EazyTools SoundManager, adding resumable music tracked by clip name. Only
 * persistent music is recorded in musicDict, which maps a clip name to the id and Audio of its
 * last playback. For a recorded clip, PlayMusic resumes it if it can be resumed, or else starts it
 * again. PauseMusic and ResumeMusic act only on recorded clips, and the global volume properties
 * and stop calls pass straight through to SoundManager.
 */
using UnityEngine;
using EazyTools.SoundManager;
using System.Collections.Generic;



public class JallalixSoundManager : MonoBehaviour
{
    public const float DEFAULT_VOLUME = 0.5f;

    public const float FADE_IN_SEC = 1f;
    public const float FADE_OUT_SEC = 1f;
    public const float CURRENT_MUSIC_FADE_OUT_SEC = 1f;

    /// <summary>
    /// Created in Awake, so PlayMusic, PauseMusic and ResumeMusic need Awake to have run first. Two
    /// clips with the same name share one entry.
    /// </summary>
    Dictionary<string, SoundBean> musicDict;

    private  void Awake()
    {
        Debug.Log("SoundManager is awakening, make some noise!! " + SoundManager.gameobject);
        musicDict = new Dictionary<string, SoundBean>();
    }

    public float GlobalMusicVolume
    {
        get
        {
            return SoundManager.globalMusicVolume;
        }
        set
        {
            SoundManager.globalMusicVolume = value;
        }
    }

    public float GlobalSoundsVolume
    {
        get
        {
            return SoundManager.globalSoundsVolume;
        }
        set
        {
            SoundManager.globalSoundsVolume = value;
        }
    }

    public void PlayMusic(AudioClip clip, bool isPersist = false)
    {
        // Plays at DEFAULT_VOLUME (0.5) with looping left on.
        PlayMusic(clip, DEFAULT_VOLUME, isPersist);
    }

    public void PlayMusic(AudioClip clip, float volume, bool isPersist = false, bool isLoop = true)
    {
        if (isPersist == false)
        {
            // Non-persistent music goes untracked, so later Pause or Resume calls for this clip do
            // nothing.
            PlayMusicWithConfig(clip, volume, isPersist, isLoop);
        }
        else
        {
            if (musicDict.ContainsKey(clip.name))
            {
                SoundBean soundBean = musicDict[clip.name];

                if (soundBean.IsResumeable())
                {
                    soundBean.Audio.Resume();
                }
                else
                {
                    // A stored entry that can't be resumed is replaced by a new playback, and its
                    // dictionary entry is overwritten.
                    PlayAndSaveMusic(clip, volume, isPersist, isLoop);
                }
            }
            else
            {
                PlayAndSaveMusic(clip, volume, isPersist, isLoop);
            }

        }
    }

    void PlayAndSaveMusic(AudioClip clip, float volume, bool isPersist, bool isLoop)
    {
        int id = PlayMusicWithConfig(clip, volume, isPersist, isLoop);
        // Keeps the Audio object itself, so later pause and resume calls don't need to look it up
        // again by id.
        SoundBean soundBean = new SoundBean(id, SoundManager.GetAudio(id));
        musicDict[clip.name] = soundBean;
    }

    int PlayMusicWithConfig(AudioClip clip, float volume, bool isPersist, bool isLoop = true)
    {
        // Each call fades the new track in over 1 second while the current music fades out over 1
        // second.
        return SoundManager.PlayMusic(clip, volume, isLoop, isPersist, FADE_IN_SEC, FADE_OUT_SEC, CURRENT_MUSIC_FADE_OUT_SEC);
    }

    public void PlaySound(AudioClip clip)
    {
        SoundManager.PlaySound(clip);
    }

    public void PlaySound(AudioClip clip, float volume)
    {
        SoundManager.PlaySound(clip, volume);
    }

    public void PauseMusic(AudioClip clip)
    {
        if (musicDict.ContainsKey(clip.name))
        {
            SoundBean soundBean = musicDict[clip.name];
            if (soundBean != null)
            {
                soundBean.Audio.Pause();
            }
        }
    }

    public void ResumeMusic(AudioClip clip)
    {

        if (musicDict.ContainsKey(clip.name))
        {
            SoundBean soundBean = musicDict[clip.name];
            soundBean.Audio.Resume();
        }
    }

    public void StopAll()
    {
        SoundManager.StopAll(-1f);
    }

    public void StopAllMusic()
    {
        SoundManager.StopAllMusic();
    }

    public void StopAllSounds()
    {
        SoundManager.StopAllSounds();
    }

    public void StopMusic(AudioClip clip)
    {
        // Looks up the clip's Audio through the library rather than musicDict, so non-persistent
        // music can be stopped too.
        Audio audio = SoundManager.GetMusicAudio(clip) ;

        if (audio.IsNotNull())
        {
            audio.Stop();
        }
    }

    public void FadeOutVolumeMusic(AudioClip clip, float volume, float fadeOutSeconds)
    {
        Audio audio = SoundManager.GetMusicAudio(clip);
        // Changes the volume to the target value over fadeOutSeconds instead of stopping the clip.
        audio.SetVolume(volume, fadeOutSeconds);
    }
}
