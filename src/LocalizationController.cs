/*
 * Starts the shared LocalizationManager in the device language on Awake and lets UI code switch
 * language by name. Names must match the manager's language table, otherwise English is used.
 */
using UnityEngine;

public class LocalizationController : MonoBehaviour
{

    public LangType language;

    void Awake()
    {
        // The SystemLanguage enum name, such as "English", is passed on. Unknown or an unlisted
        // language falls back to English.
        LocalizationManager.i.init(LocalizationManager.GetApplicationSystemLanguage().ToString());
    }

    private void SetLang()
    {
        if (language == LangType.English)
        {
            LocalizationManager.i.init("English");
        }
        else if (language == LangType.German)
        {
            LocalizationManager.i.init("German");
        }
        else if (language == LangType.French)
        {
            LocalizationManager.i.init("French");
        }
        else if (language == LangType.Spanish)
        {
            LocalizationManager.i.init("Spanish");
        }
        else if (language == LangType.Portuguese)
        {
            LocalizationManager.i.init("Portuguese");
        }
        else if (language == LangType.Italian)
        {
            LocalizationManager.i.init("Italian");
        }
        else if (language == LangType.Russian)
        {
            LocalizationManager.i.init("Russian");
        }
    }

    public void SetLanguage(string lang)
    {

        LocalizationManager.i.init(lang);
    }

}
