/*
 * Fills the attached Text once, in Awake, with the localized string for StringID, turning literal
 * backslash-n sequences into line breaks and then applying caseType. Unity does not fix Awake
 * order across objects, so the manager must already be initialized. A missing ID yields an empty
 * string.
 */
using System.Threading;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Change the attached Text component text to localized content. 
/// It uses the current language and a specified string id
/// </summary>
public class SetLocalizedText : MonoBehaviour
{
    public CASE_TYPE caseType = CASE_TYPE.UPPER_FIRST;
    public string StringID;

    void Awake()
    {
        
        LocalizeText();
    }

    void OnEnable()
    {
        
    }

    void LocalizeText()
    {
        if (caseType == CASE_TYPE.UPPER_FIRST)
        {
            // Lower-cases, then title-cases with the current thread culture, so "GAME over"
            // becomes "Game Over". The DVOJBODKA branch does the same and appends a colon.
            this.GetComponent<Text>().text = Thread.CurrentThread.CurrentCulture.TextInfo.ToTitleCase(LocalizationManager.i.GetText(StringID).Replace("\\n", "\n").ToLower());
        }else if (caseType == CASE_TYPE.UPPER)
        {
            this.GetComponent<Text>().text = LocalizationManager.i.GetText(StringID).Replace("\\n", "\n").ToUpper();
        }
        else if (caseType == CASE_TYPE.LOWER)
        {
            this.GetComponent<Text>().text = LocalizationManager.i.GetText(StringID).Replace("\\n", "\n").ToLower();
        }
        else if (caseType == CASE_TYPE.DVOJBODKA)
        {
            this.GetComponent<Text>().text = Thread.CurrentThread.CurrentCulture.TextInfo.ToTitleCase(LocalizationManager.i.GetText(StringID).Replace("\\n", "\n").ToLower())+":";
        }
        else
        {
            this.GetComponent<Text>().text = LocalizationManager.i.GetText(StringID).Replace("\\n", "\n");
        }
        
    }
}
