/*
 * Records the first instance in PlayMusic.instance and logs a later one without registering it.
 * PlayMenuMusic stops game music before starting menu music.
 */
using UnityEngine;

public class PlayMusic : MonoBehaviour
{
    public static PlayMusic instance;
    public AudioSource menuMusic, gameMusic;

    private void Awake()
    {
        if (instance != null)
        {
            Debug.Log("One more PlayMusic is used!");
            return;
        }
        instance = this;
    }

    public void PlayMenuMusic()
    {
        gameMusic.Stop();
        menuMusic.Play();
    }
}
