/*
 * Records the first instance in ExplosionSound.instance and logs a later one without registering
 * it. PlayExplosion plays the wired source.
 */
using UnityEngine;

public class ExplosionSound : MonoBehaviour
{
    public static ExplosionSound instance;
    public AudioSource explosion;

    private void Awake()
    {
        if (instance != null)
        {
            Debug.Log("One more ExplosionSound is used!");
            return;
        }
        instance = this;
    }

    public void PlayExplosion()
    {
        explosion.Play();
    }
}
