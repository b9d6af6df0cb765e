/*
 * Has private parameterless methods that set or clear BackController's shop, settings and help
 * flags through its singleton.
 */
using UnityEngine;
using UnityEngine.SceneManagement;


public class ScriptForBackController : MonoBehaviour
{

    void SetShopActive()
    {
        BackController.instance.MenuShop = true;
    }
    void SetSettingsActive()
    {
        BackController.instance.MenuSettings = true;
    }
    void SetHelpActive()
    {
        BackController.instance.MenuHelp = true;
    }

    void SetShopNotActive()
    {
        BackController.instance.MenuShop = false;
    }
}
