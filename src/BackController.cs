/*
 * Lets the Escape key act as a back button across menus. It tracks which panel is open in public
 * flags and, on each key release, clicks the one matching back button, with the pause state read
 * from StopController. Other code sets the flags through the setter methods or directly.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class BackController : MonoBehaviour
{
    public bool MenuHelp, MenuSettings, MenuShop;
    public Button buttonBackHelp, buttonBackHelpPause, buttonBackSettings, buttonBackSettingsGame, buttonBackShop;

    /// <summary>
    /// Set by the first Awake to run; a later instance only logs and leaves this reference as it
    /// is.
    /// </summary>
    public static BackController instance;


    public bool MainMenu = true;

    private void Awake()

    {

        if (instance != null)
        {

            Debug.Log("One more BackController is used!");

            return;

        }

        instance = this;

    }

    // Update is called once per frame
    void Update()
    {
        // Only the first matching branch fires on each release. Help and settings with
        // StopController.menu set use the main-menu back buttons, and the shop needs Stop.
        // Otherwise settings and help fall back to their in-game buttons, and the app quits only
        // when no panel flag is set and MainMenu is true.
        if (Input.GetKeyUp(KeyCode.Escape))
        {
            if (MenuHelp&&StopController.instance.menu)
            {
                buttonBackHelp.onClick.Invoke();
            }
            else if (MenuSettings&&StopController.instance.menu)
            {
                buttonBackSettings.onClick.Invoke();
            }
            else if (MenuShop&&StopController.instance.Stop)
            {
                buttonBackShop.onClick.Invoke(); 
            }
            else if (MenuSettings)
            {
                buttonBackSettingsGame.onClick.Invoke();
            }
            else if (MenuHelp)
            {
                buttonBackHelpPause.onClick.Invoke();
            }
           else  if (MainMenu)
            {
                Application.Quit();
            }
        }
    }

    public void SetShopFalse()
    {
        MenuShop = false;
    }
    public void SetHelpFalse()
    {
        MenuHelp = false;
    }
    public void SetSettingsFalse()
    {
        MenuSettings = false;
    }
    public void SetHelpTrue()
    {
        MenuHelp = true;
    }
    public void SetQuitTrue()
    {
        MainMenu = true;
    }
    public void SetQuitFalse()
    {
        MainMenu = false;
    }
}
