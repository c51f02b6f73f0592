using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The word choice screen for a misspelled word: its children carry the candidate Texts, filled
/// with the words of the current language's dictionary nearest to the misspelled one.
/// </summary>
public class WordSimilarityControl : MonoBehaviour
{
    public GameObject selectWordScreenObject;
    public GameObject mascotObject;
    string wrongWord;

    public void setCandidateWordList(string _wrongWord)
    {
        wrongWord = _wrongWord;
        setCandidateWordList();
    }

    /// <summary>
    /// Fills the candidates again for the last misspelled word, in the current language.
    /// </summary>
    public void setCandidateWordList()
    {
        string lng = this.gameObject.GetComponent<mainControl>().getCurrentLanguage;
        string resourceName = "Dictionaries/Words/" + lng;
        string[] lines = Resources.Load<TextAsset>(resourceName).text.Split(new char[] { '\r', '\n' }, System.StringSplitOptions.RemoveEmptyEntries);
        string[] words = new string[lines.Length];
        int[] distances = new int[lines.Length];
        bool[] isWordUsed = new bool[lines.Length];
        for (int i = 0; i < lines.Length; i++)
        {
            words[i] = lines[i].Trim().Split(';')[1];
            distances[i] = getEditDistance(wrongWord, words[i]);
        }
        // Each candidate is the nearest word not chosen yet; ties go to the earlier word.
        for (int i = 0; i < selectWordScreenObject.transform.childCount; i++)
        {
            int nearestInd = -1;
            for (int j = 0; j < words.Length; j++)
            {
                if (!isWordUsed[j] && (nearestInd == -1 || distances[j] < distances[nearestInd]))
                {
                    nearestInd = j;
                }
            }
            isWordUsed[nearestInd] = true;
            selectWordScreenObject.transform.GetChild(i).GetComponent<Text>().text = words[nearestInd];
        }
        selectWordScreenObject.SetActive(true);
    }

    public void closeScreen()
    {
        selectWordScreenObject.SetActive(false);
    }

    /// <summary>
    /// Levenshtein distance: the fewest insertions, deletions and substitutions from one word to
    /// the other.
    /// </summary>
    int getEditDistance(string _word1, string _word2)
    {
        int[,] distance = new int[_word1.Length + 1, _word2.Length + 1];
        for (int i = 0; i <= _word1.Length; i++)
        {
            distance[i, 0] = i;
        }
        for (int j = 0; j <= _word2.Length; j++)
        {
            distance[0, j] = j;
        }
        for (int i = 1; i <= _word1.Length; i++)
        {
            for (int j = 1; j <= _word2.Length; j++)
            {
                int substitution = distance[i - 1, j - 1] + (_word1[i - 1] == _word2[j - 1] ? 0 : 1);
                distance[i, j] = System.Math.Min(substitution, System.Math.Min(distance[i - 1, j] + 1, distance[i, j - 1] + 1));
            }
        }
        return distance[_word1.Length, _word2.Length];
    }
}
