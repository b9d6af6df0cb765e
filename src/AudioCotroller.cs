using UnityEngine;

/// <summary>
/// Mutes the music and the sounds apart; the flags are what the save keeps.
/// </summary>
public class AudioCotroller : MonoBehaviour
{
    public static AudioCotroller instance;
    public bool audioMute, soundMute;
    public AudioSource[] music, sounds;

    private void Awake()
    {
        if (instance != null)
        {
            Debug.Log("One more AudioCotroller is used!");
            return;
        }
        instance = this;
    }

    public void SetAudioMusicMute(bool mute)
    {
        audioMute = mute;
        foreach (AudioSource source in music)
        {
            source.mute = mute;
        }
    }

    public void SetSoundMute(bool mute)
    {
        soundMute = mute;
        foreach (AudioSource source in sounds)
        {
            source.mute = mute;
        }
    }
}
