using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using UnityEngine;

/*
 * LocalizationManager...
 *  - singleton class
 *  - is responsible of managing a localized content dictionary collection
 *  - is responsible of managing unity languages
 */

public class LocalizationManager
{
    public static LocalizationManager instance;
    //string array of languages
    private string[] languages = { "en", "de", "fr", "es", "pt", "it", "ru"};
    //dictionary of localizations
    private Dictionary<string, Dictionary<string, string>> localizedContent;

    //access of singleton content
    public static LocalizationManager i
    {
        // Created lazily on first access. It is not a MonoBehaviour, so it lives for the whole
        // process.
        get
        {
            if (instance == null)
                instance = new LocalizationManager();

            return instance;
        }
    }

    private Dictionary<string, string> unityLanguages = new Dictionary<string, string>();

    //saves state of current language
    private string _currentLanguage = "en";

    public LocalizationManager()
    {
        unityLanguages.Add("English", "en");
        unityLanguages.Add("German", "de");
        unityLanguages.Add("French", "fr");
        unityLanguages.Add("Spanish", "es");
        unityLanguages.Add("Portuguese", "pt");
        unityLanguages.Add("Italian", "it");
        unityLanguages.Add("Russian", "ru");
        // Slovak maps to the English texts, since "sk" is not among the loaded columns.
        unityLanguages.Add("Slovak", "en");

    }

    //reads all localized content from resources directory
    public void initStrings()
    {
        // The whole resource is parsed on every init. init clears the dictionary first, because
        // Add throws on duplicate keys.
        XmlSerializer deserializer = new XmlSerializer(typeof(XMLLocalizedStringContainer));
        TextAsset textAsset = (TextAsset)Resources.Load("localized_texts/LStrings");

        MemoryStream memStream = new MemoryStream(textAsset.bytes, false);
        XMLLocalizedStringContainer container = deserializer.Deserialize(memStream) as XMLLocalizedStringContainer;
        memStream.Close();

        string currentLanguage;
        for (int i = 0; i < languages.Length; i++)
        {
            var localized_contents = new Dictionary<string, string>();
            currentLanguage = languages[i];
            for (int n = 0; n < container.xmlLocalizedStringNodes.Count; n++)
            {
                // Reflection reads the node field named like the code, so every entry in languages
                // must match a field of XMLLocalizedStringNode. Duplicate ids in the XML throw.
                var version_text = (string)container.xmlLocalizedStringNodes[n].GetType().GetField(currentLanguage).GetValue(container.xmlLocalizedStringNodes[n]);
                localized_contents.Add(container.xmlLocalizedStringNodes[n].id, version_text);
            }
            this.localizedContent.Add(currentLanguage, localized_contents);

        }
    }

    public static SystemLanguage GetApplicationSystemLanguage()
    {
        string systemLanguage = "English"; // Default value
        try
        {
            // Asks Android for the display language name in English. On other platforms this
            // throws and Application.systemLanguage is used.
            AndroidJavaClass cls_Locale = new AndroidJavaClass("java/util/Locale");
            AndroidJavaObject objLocale = cls_Locale.CallStatic<AndroidJavaObject>("getDefault");
            AndroidJavaObject LANGUAGE = cls_Locale.GetStatic<AndroidJavaObject>("US");
            systemLanguage = objLocale.Call<string>("getDisplayLanguage", LANGUAGE);
        }
        catch
        {
            return Application.systemLanguage; // FallBack
        }

        try
        {
            // Convert string to enum value

            return (SystemLanguage)System.Enum.Parse(typeof(SystemLanguage), systemLanguage);
        }
        catch
        {
            // Names that are not SystemLanguage members give Unknown, which init maps to "en".
            return SystemLanguage.Unknown;
        }
    }

    //public method... tells manager to init with current chosen language
    public void init(string currentLanguage)
    {

        localizedContent = new Dictionary<string, Dictionary<string, string>>();

        //init strings
        this.initStrings();
        //pick language
        string chosenLanguage = "";
        //get language string
        if (unityLanguages.TryGetValue(currentLanguage, out chosenLanguage))
        {
            _currentLanguage = chosenLanguage;
        }
        else
        {
            _currentLanguage = "en";
        }

    }

    //public method... target for assets to get localized text by its id
    public string GetText(string ID)
    {
        try
        {
            // A missing id returns an empty string.
            return localizedContent[_currentLanguage][ID];
        }
        catch (KeyNotFoundException)
        {
            return "";
        }
    }
}
