/*
 * Tracks the player's health during a run and drives the health bar and the damage and heal screen
 * flashes. Damage is ignored while nitro is active. When health reaches zero, the death sequence
 * plays sounds, hides the pause button and opens the death screen, which scores the run and saves
 * through ScoreController. It also marks the run as ended in StopController and clears power-ups.
 */
using UnityEngine;
using UnityEngine.UI;

public class HealthController : MonoBehaviour
{
    public static HealthController instance;
    public GameObject deathUI;
    public GameObject pauseButton;
    public Animator DamageGradient;
    public Animator HealGradient;
    public GameObject canBuyItem;
    /// <summary>
    /// Maximum health for the current run. It is the denominator of the bar fill and the cap for
    /// healing.
    /// </summary>
    int startHealt;
    public Image HealthUI;
    public int health = 700;

    private void Awake()

    {

        if (instance != null)
        {

            Debug.Log("One more HealthController is used!");

            return;

        }

        instance = this;

    }
    private void Start()
    {
        startHealt = health;
    }
    public void ResetHealth()
    {
        // Base health of the selected car plus the shop bonus indexed by the shield level. The
        // result also becomes the new maximum.
        health = PowerUpController.instance.actualPlayer.GetComponent<TouchMove>().health + ShopController.instance.health[ShopController.instance.shield];
        startHealt = health;
        UpdateHealthUI();
    }
    public void substractHealth(int healthToSubstract)
    {
        if (PowerUpController.instance.nitro)
        {
            return;
        }

        DamageGradient.GetComponent<Animator>().SetBool("Blick", true);

        health -= healthToSubstract;
        UpdateHealthUI();
        // The bar is updated before the clamp, and death is triggered as soon as health reaches
        // zero or below.
        if (health <= 0)
        {
            PlayerDeath();
            health = 0;
        }
    }

    public void AddHealth(int healthToAdd)
    {

        // Heals a seventh of the maximum, capped at the maximum. For example, with a maximum of
        // 700 the heal is 100, so 650 becomes 700 and not 750.
        if (health + (int)(startHealt / 7.0f) > startHealt )
        {
            health = startHealt;
        }
        else
        {
            health = health + (int)(startHealt / 7.0f);
        }
        UpdateHealthUI();
        HealGradient.GetComponent<Animator>().SetBool("Blick", true);
    }
    public void UpdateHealthUI()
    {

        HealthUI.fillAmount = ((float)health / startHealt);


        // Under 20% of the maximum the damage flash keeps blinking; for example, 139 of 700 gives
        // 0.198.
        if (0.2f > ((float)health / startHealt))
        {
            DamageGradient.GetComponent<Animator>().SetBool("Blicking", true);
        }
        else
        {
            DamageGradient.GetComponent<Animator>().SetBool("Blicking", false);
        }
    }
    void PlayerDeath()
    {
        ExplosionSound.instance.PlayExplosion();
        PlayMusic.instance.PlayMenuMusic();

        PowerUpController.instance.actualPlayer.GetComponent<Animator>().SetBool("Death", true);

        pauseButton.SetActive(false);
        StartDeathUI();
        PowerUpController.instance.PlayerDeath();

        DamageGradient.GetComponent<Animator>().SetBool("Blicking", false);
        DamageGradient.GetComponent<Animator>().SetBool("Blick", false);
    }

    /// <summary>
    /// SetDeathResultScreen adds the run's score to money and saves, so it runs before the flags
    /// below change.
    /// </summary>
    void StartDeathUI()
    {
        ScoreController.instance.SetDeathResultScreen();
        deathUI.GetComponent<Animator>().SetBool("Death", true);
        StopController.instance.End = true;
        StopController.instance.settingsButton.SetActive(false);
        canBuyItem.SetActive(ShopController.instance.CanBuy());
    }
    public void EndDeathUI()
    {
        deathUI.GetComponent<Animator>().SetBool("Death", false);
        pauseButton.SetActive(true);
        StopController.instance.settingsButton.SetActive(true);
    }
}
