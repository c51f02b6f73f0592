using UnityEngine;

/// <summary>
/// On the translation object of a word animation: its child "balloon" holds trText, engText and
/// deText, of which exactly one is shown, never the app's current language.
/// </summary>
public class translationWordControlScript : MonoBehaviour
{
    string[] languages = new string[] { "tr", "eng", "de" };

    void Start()
    {
        // Starting after the last language gives the first one other than the current language.
        showNextLanguage(languages.Length - 1, GameObject.FindGameObjectWithTag("MainControl").GetComponent<mainControl>().getCurrentLanguage);
    }

    public void setTranslationState(string currentLanguage)
    {
        int shownInd = 0;
        for (int i = 0; i < languages.Length; i++)
        {
            if (getLanguageText(i).activeSelf)
            {
                shownInd = i;
            }
        }
        showNextLanguage(shownInd, currentLanguage);
    }

    void showNextLanguage(int _shownInd, string _currentLanguage)
    {
        int nextInd = (_shownInd + 1) % languages.Length;
        if (languages[nextInd] == _currentLanguage)
        {
            nextInd = (nextInd + 1) % languages.Length;
        }
        for (int i = 0; i < languages.Length; i++)
        {
            getLanguageText(i).SetActive(i == nextInd);
        }
    }

    GameObject getLanguageText(int _languageInd)
    {
        return this.transform.Find("balloon").Find(languages[_languageInd] + "Text").gameObject;
    }
}
