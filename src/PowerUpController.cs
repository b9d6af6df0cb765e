/*
 * Runs the magnet, nitro and laser power-ups as countdown timers in seconds, ticked on each
 * physics step. A positive timer switches on its flag and on-screen counter, and reaching zero
 * switches them off. Start calls add time, so repeated pickups stack. While StopController reports
 * End or Stop, every step clears all timers, flags and texts.
 */
using UnityEngine;
using UnityEngine.UI;

public class PowerUpController : MonoBehaviour
{
    public static PowerUpController instance;
    public GameObject actualPlayer;
    public float magnetForce;
    public float magnetTime, laserTime, nitroTime;

    public GameObject TextMagnet, TextNitro, TextLaser;
    public bool magnet, nitro, laser;
    public int laserDamage;
    public int laserDmg;
    public GameObject laserSound;

    private void Awake()

    {

        if (instance != null)
        {

            Debug.Log("One more PowerUpController is used!");

            return;

        }

        instance = this;

    }

    /// <summary>
    /// Time.deltaTime inside FixedUpdate equals the fixed step, so the timers count in seconds.
    /// </summary>
    void FixedUpdate()
    {
        IfMagnetActive();
        IfNitroActivated();
        IfLaserActivated();
        // This reset repeats on every physics step while paused or ended, so pickups made then
        // have no lasting effect.
        if (StopController.instance.End || StopController.instance.Stop)
        {
            PlayerDeath();
        }
    }

    public void PlayerDeath()
    {
        magnet = false;
        nitro = false;
        laser = false;
        magnetTime = 0;
        laserTime = 0;
        nitroTime = 0;
        TextLaser.SetActive(false);
        TextMagnet.SetActive(false);
        TextNitro.SetActive(false);
        laserSound.SetActive(false);
    }

    /// <summary>
    /// The flag is switched from the counter text's active state, so it changes only on the first
    /// and last tick of a run of positive time.
    /// </summary>
    void IfLaserActivated()
    {
        if (laserTime > 0)
        {
            if (!TextLaser.activeSelf)
            {
                TextLaser.SetActive(true);
                laser = true;
                laserSound.SetActive(true);

            }

            laserTime = laserTime - Time.deltaTime;
            // Shows whole seconds rounded up; for example, 4.3 remaining displays 5.
            TextLaser.GetComponent<Text>().text = ((int)laserTime + 1).ToString();
        }
        else
        {
            if (TextLaser.activeSelf)
            {
                laserSound.SetActive(false);
                TextLaser.SetActive(false);
                laser = false;
            }
        }
    }
    void IfNitroActivated()
    {
        if (nitroTime > 0)
        {
            if (!TextNitro.activeSelf)
            {
                TextNitro.SetActive(true);
                nitro = true;

            }
            // The laser damage is recomputed from the current score level on each nitro tick.
            laserDamage = (laserDmg * ScoreController.instance.level);
            nitroTime = nitroTime - Time.deltaTime;
            TextNitro.GetComponent<Text>().text = ((int)nitroTime + 1).ToString();
        }
        else
        {
            if (TextNitro.activeSelf)
            {
                TextNitro.SetActive(false);
                nitro = false;
            }
        }
    }

    void IfMagnetActive()
    {
        if (magnetTime > 0)
        {
            if (!TextMagnet.activeSelf)
            {
                TextMagnet.SetActive(true);
                magnet = true;

            }

            magnetTime = magnetTime - Time.deltaTime;
            TextMagnet.GetComponent<Text>().text = ((int)magnetTime + 1).ToString();
        }
        else
        {
            if (TextMagnet.activeSelf)
            {
                TextMagnet.SetActive(false);
                magnet = false;
            }
        }
    }

    public void ResetPowerUps()
    {
        magnetTime = 0;
        laserTime = 0;
        nitroTime = 0;
    }
    public void StartMagnet()
    {
        if (!StopController.instance.End && !StopController.instance.Stop)
        {

            // Adds 5 seconds plus half a second per shop level, so level 4 adds 7 seconds. The
            // time is added to any remaining time.
            magnetTime = magnetTime + 5 + ShopController.instance.magnet * 0.5f;
        }
    }
    public void StartLaser()
    {
        if (!StopController.instance.End && !StopController.instance.Stop)
        {

            laserTime = laserTime + 5 + ShopController.instance.laser * 0.5f;
        }
        // The damage is set even when the guard above blocks the timer.
        laserDamage = laserDmg * ScoreController.instance.level;
    }
    public void StartNitro()
    {
        if (!StopController.instance.End && !StopController.instance.Stop)
        {
            nitroTime = nitroTime + 5 + ShopController.instance.nitro * 0.5f;
        }
    }
}
