using EazyTools.SoundManager;

/// <summary>
/// A persistent piece of music that JallalixSoundManager recorded, so it can be paused and resumed.
/// </summary>
public class SoundBean
{
    public SoundBean(int id, Audio audio)
    {
        ID = id;
        Audio = audio;
    }

    public int ID { get; private set; }
    public Audio Audio { get; private set; }

    /// <summary>
    /// True while the sound manager still holds this audio; once it has finished or been stopped
    /// the sound manager lets it go, and the music must be played again instead.
    /// </summary>
    public bool IsResumeable()
    {
        return SoundManager.GetAudio(ID) != null;
    }
}
