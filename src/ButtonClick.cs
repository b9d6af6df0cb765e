/*
 * Records the first instance in ButtonClick.instance and logs a later one without registering it.
 * EnemyGunShot plays the wired source.
 */
using UnityEngine;

public class ButtonClick : MonoBehaviour
{
    public static ButtonClick instance;
    public AudioSource enemyGunShot;

    private void Awake()
    {
        if (instance != null)
        {
            Debug.Log("One more ButtonClick is used!");
            return;
        }
        instance = this;
    }

    public void EnemyGunShot()
    {
        enemyGunShot.Play();
    }
}
