/*
 * Holds the global flags other controllers poll: Stop blocks boss spawning, End halts enemy
 * movement and firing, and BossFight marks a boss on screen. Pause and settings set End and freeze
 * time with timeScale 0, and their counterparts undo both. Focus loss, app resume and the Escape
 * key each pause only during live play.
 */
using UnityEngine;
using UnityEngine.UI;
public class StopController : MonoBehaviour
{

    public static StopController instance;
    public GameObject pauseUI;
    public GameObject pauseButton;
    public GameObject settingsButton;
    public GameObject settingsUI;
    public bool Stop;
    public bool End;
    public bool BossFight;
    public bool wait;
    public bool menu = true;
    /// <summary>
    /// Escape latch: cleared on press and set again on release, so holding the key pauses only
    /// once.
    /// </summary>
    private bool key = true;
    public Button buttonToShop;
    public Button buttonToMenu;
    public bool focus;

    private void Awake()
    {
        if (instance != null)
        {
            Debug.Log("One more StopController is used!");
            return;
        }
        instance = this;
    }

    public void SetMenu(bool boolean)
    {
    menu=boolean;
    }

    public void PlayGame()
    {
        BackController.instance.MenuShop = false;
        // restartButton runs first. The flags are cleared afterwards, and the level banner is
        // shown last.
        StartGameController.instance.restartButton();
        Stop = false;
        End = false;
        BossFight = false;
        menu = false;
        HealthController.instance.ResetHealth();
        StartGameController.instance.ShowLvlText();
    }

    public void SetShop()
    {
        // With Stop and End both true, spawning and enemies stay frozen while the shop is open.
        // canSpawn is reopened so a boss can appear after returning.
        Stop = true;
        End = true;
        BossFight = false;
        EnemySpawner.instance.canSpawn = true;

        //load last used UI for shop
        ShopController.instance.LoadUI();
        //set First step animation
        ShopController.instance.actualUI.GetComponent<UpgradeCar>().SetAnimationShow();
    }

    public void PauseGame()
    {
        PowerUpController.instance.actualPlayer.GetComponent<TouchMove>().PauseCar();
        pauseUI.GetComponent<Animator>().SetBool("isPause", true);
        End = true;
        // timeScale 0 stops scaled time and physics steps, and End also stops the enemy logic that
        // reads it.
        Time.timeScale = 0;
        pauseButton.SetActive(false);
        settingsButton.SetActive(false);
    }

    public void UnPauseGame()
    {
        pauseUI.GetComponent<Animator>().SetBool("isPause", false);
        End = false;
        Time.timeScale = 1;
        pauseButton.SetActive(true);
        settingsButton.SetActive(true);
    }

    public void SetSettings()
    {
        PowerUpController.instance.actualPlayer.GetComponent<TouchMove>().PauseCar();
        settingsUI.GetComponent<Animator>().SetBool("Show", true);
        End = true;
        Time.timeScale = 0;
    }

    public void UnsetSettings()
    {
        settingsUI.GetComponent<Animator>().SetBool("Show", false);
        End = false;
        Time.timeScale = 1;
    }

    /// <summary>
    /// Unlike UnsetSettings, this leaves End untouched.
    /// </summary>
    public void UnsetMenuSettings()
    {
        settingsUI.GetComponent<Animator>().SetBool("Show", false);
        Time.timeScale = 1;
    }

    void OnApplicationFocus(bool focusX)
    {
        if (!focusX)
        {
            // Auto-pause only when play is live. An open menu, shop, pause or settings screen
            // already has Stop or End set.
            if (!Stop && !End)
            {
                PauseGame();
                PlayMusic.instance.PlayMenuMusic();
            }
        }
    }

    void OnApplicationPause(bool pauseX)
    {
        // Unity passes false here when the app resumes, so the game comes back already paused.
        if (!pauseX)
        {
            if (!Stop && !End)
            {
                PauseGame();
                PlayMusic.instance.PlayMenuMusic();
            }
        }
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape) && key)
        {
            key = false;
            if (!Stop && !End)
            {
                PauseGame();
                PlayMusic.instance.PlayMenuMusic();
            }
        }

        if (Input.GetKeyUp(KeyCode.Escape) && !key)
        {
                key = true;
        }
    }

}
