using UnityEngine;

/// <summary>
/// One AudioSource of SEHAudioManager, with the id and category it was played under.
/// </summary>
public class SEHAudioUnit
{
    private string mId;
    private AudioType mAudioType;
    private AudioSource mAudioSource;

    public SEHAudioUnit(string id, AudioType type, AudioSource source)
    {
        mId = id;
        mAudioType = type;
        mAudioSource = source;
    }

    public AudioSource pAudioSource
    {
        get { return mAudioSource; }
    }

    public AudioType pAudioType
    {
        get { return mAudioType; }
    }

    public void Play()
    {
        mAudioSource.Play();
    }

    public void Stop()
    {
        mAudioSource.Stop();
    }

    public void Pitch(float value)
    {
        mAudioSource.pitch = value;
    }

    public void SetVolume(float value)
    {
        mAudioSource.volume = value;
    }

    /// <summary>
    /// true unpauses, false pauses.
    /// </summary>
    public void ResumeAudio(bool resume)
    {
        if (resume)
        {
            mAudioSource.UnPause();
        }
        else
        {
            mAudioSource.Pause();
        }
    }

    /// <summary>
    /// Destroys the source's object; the unit is not to be played again.
    /// </summary>
    public void Destroy()
    {
        GameObject.Destroy(mAudioSource.gameObject);
    }
}
