using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Reads rows (left to right) and columns (top to bottom) of letter cards as words: a dictionary
/// word gets its animation on its first card, any other word a walking mascot. Also serves the
/// dictionaries, the question screen and the correction markers of a misspelled word.
/// </summary>
public class WordControl : MonoBehaviour
{
    GameObject[] goLetters;
    public GameObject questionScreenObject;

    private void Awake() {
        // Cards are collected once; letters created later are not in this array.
        goLetters = GameObject.FindGameObjectsWithTag("letter");
    }

    // Update is called once per frame
    void Update()
    {
        // Words are not read while the question screen is shown.
        if (this.questionScreenObject.activeSelf) {
            return;
        }
        for (int i = 0; i < goLetters.Length; i++) {
            // A card counts as present only while its BoxCollider is enabled.
            if (!goLetters[i].GetComponent<BoxCollider>().enabled) {
                continue;
            }
            findWord(goLetters[i], true);
            findWord(goLetters[i], false);
        }
    }

    /// <summary>
    /// The word starting at this card in one direction, or null when the card starts none; a word
    /// is made once per card and direction, until animationObjectControl clears the flag.
    /// </summary>
    void findWord(GameObject _firstLetter, bool _isHorizontal) {
        AdjacentLetterControl adjacentControl = _firstLetter.GetComponent<AdjacentLetterControl>();
        string previousLetterStr = adjacentControl.getUpLetterName;
        if (_isHorizontal) {
            previousLetterStr = adjacentControl.getLeftLetterName;
        }
        int nextLetterInd = getNextLetterInd(_firstLetter, _isHorizontal);
        // Only a card with nothing before it and a letter card after it starts a word.
        if (previousLetterStr != null || nextLetterInd < 0) {
            setWord(adjacentControl, _isHorizontal, null);
            return;
        }
        string wordString = _firstLetter.name[0].ToString();
        GameObject lastLetter = _firstLetter;
        while (nextLetterInd >= 0) {
            lastLetter = goLetters[nextLetterInd];
            wordString += lastLetter.name[0];
            nextLetterInd = getNextLetterInd(lastLetter, _isHorizontal);
        }
        setWord(adjacentControl, _isHorizontal, wordString);

        if (_isHorizontal && adjacentControl.horizontalAnimated || !_isHorizontal && adjacentControl.verticalAnimated) {
            return;
        }
        string wordId = findInDictionary(getLanguage(), 1, wordString, 0);
        if (wordId != string.Empty) {
            createWordAnimation(_firstLetter, wordId, wordString, _isHorizontal);
        } else {
            createMascot(_firstLetter, lastLetter, wordString, _isHorizontal);
        }
        if (_isHorizontal) {
            adjacentControl.horizontalAnimated = true;
        } else {
            adjacentControl.verticalAnimated = true;
        }
    }

    int getNextLetterInd(GameObject _letter, bool _isHorizontal) {
        if (_isHorizontal) {
            return getLetterIndWithName(_letter.GetComponent<AdjacentLetterControl>().getRightLetterName);
        }
        return getLetterIndWithName(_letter.GetComponent<AdjacentLetterControl>().getDownLetterName);
    }

    /// <summary>
    /// -1 when there is no neighbour or it is not a letter card.
    /// </summary>
    int getLetterIndWithName(string objName) {
        for (int i = 0; objName != null && i < goLetters.Length; ++i) {
            if (goLetters[i].name == objName) {
                return i;
            }
        }
        return -1;
    }

    void setWord(AdjacentLetterControl _adjacentControl, bool _isHorizontal, string _word) {
        if (_isHorizontal) {
            _adjacentControl.inWordHorizontal = _word;
        } else {
            _adjacentControl.inWordVertical = _word;
        }
    }

    void createWordAnimation(GameObject _firstLetter, string _wordId, string _word, bool _isHorizontal) {
        string resourceName = "Prefabs/wordAnimations/" + _wordId;
        GameObject wordAnimation = createWordObject(resourceName, _firstLetter, _wordId + "_animation " + _word, _isHorizontal);
        // German nouns are read with their article, in the form playWordSound splits.
        string artikelStr = getArtikelOfWord(_word);
        if (getLanguage() == "de" && artikelStr != string.Empty) {
            _word = artikelStr + ":" + _word;
        }
        wordAnimation.transform.Find("readWordIcon").GetComponent<readWordScript>().readWord = _word;
    }

    void createMascot(GameObject _firstLetter, GameObject _lastLetter, string _word, bool _isHorizontal) {
        string resourceName = "Prefabs/mascot";
        GameObject mascot = createWordObject(resourceName, _firstLetter, "mascot " + _word, _isHorizontal);
        mascot.GetComponent<mascotWrongWord>().wrongWrittenWord = _word;
        mascot.GetComponent<mascotWalkingScript>().setFirstLetterTransform = _firstLetter.transform;
        mascot.GetComponent<mascotWalkingScript>().setLastLetterTransform = _lastLetter.transform;
        mascot.GetComponent<mascotWalkingScript>().initializeVariables(_word.Length);
        mascot.GetComponent<mascotWalkingScript>().startWalk = true;
        mascot.transform.Find("mascotModel").GetComponent<Animator>().SetBool("walkingState", true);
    }

    /// <summary>
    /// The name's part after the first space is the word that animationObjectControl keeps the
    /// object for.
    /// </summary>
    GameObject createWordObject(string _resourceName, GameObject _firstLetter, string _objectName, bool _isHorizontal) {
        GameObject wordObject = Instantiate(Resources.Load<GameObject>(_resourceName));
        wordObject.transform.parent = _firstLetter.transform;
        wordObject.transform.localPosition = Vector3.zero;
        wordObject.transform.localEulerAngles = Vector3.zero;
        wordObject.name = _objectName;
        wordObject.GetComponent<animationObjectControl>().setIsHorizontalVal = _isHorizontal;
        wordObject.GetComponent<animationObjectControl>().firstLetterObject = _firstLetter;
        return wordObject;
    }

    /// <summary>
    /// Marker letters spelling the correct word, one row beside the misspelled word's cards; they
    /// go with the misspelled word.
    /// </summary>
    public void createCorrectWordMarkers(GameObject mascotParent, GameObject firstLetter, string correctWord, string wrongWord) {
        // A word chosen again replaces the markers of the one before.
        if (mascotParent.GetComponent<mascotWrongWord>().correctionObject != null) {
            Destroy(mascotParent.GetComponent<mascotWrongWord>().correctionObject);
        }
        // The mascot walks along its word; the card's own words read null for a frame whenever its
        // corners refresh, so they cannot tell the direction at any moment.
        bool isHorizontal = Mathf.Abs(mascotParent.transform.forward.x) > Mathf.Abs(mascotParent.transform.forward.z);
        GameObject correctionObject = new GameObject("correction " + wrongWord);
        correctionObject.transform.parent = firstLetter.transform;
        correctionObject.transform.localPosition = Vector3.zero;
        correctionObject.transform.localEulerAngles = Vector3.zero;
        correctionObject.transform.localScale = Vector3.one;
        correctionObject.AddComponent<animationObjectControl>();
        correctionObject.GetComponent<animationObjectControl>().setIsHorizontalVal = isHorizontal;
        correctionObject.GetComponent<animationObjectControl>().firstLetterObject = firstLetter;
        string resourceName = "Prefabs/markerSlot";
        for (int i = 0; i < correctWord.Length; i++) {
            GameObject markerSlot = Instantiate(Resources.Load<GameObject>(resourceName));
            markerSlot.transform.parent = correctionObject.transform;
            // One cell (1.075 units) a letter along the word, one row below or right of the cards.
            if (isHorizontal) {
                markerSlot.transform.localPosition = new Vector3(1.075f * i, 0f, -1.075f);
            } else {
                markerSlot.transform.localPosition = new Vector3(1.075f, 0f, -1.075f * i);
            }
            markerSlot.transform.localEulerAngles = Vector3.zero;
            markerSlot.transform.localScale = new Vector3(1.084787f, 0.01522417f, 1.084787f);
            markerSlot.GetComponent<setMarkerSlotText>().resultText = correctWord.Substring(i, 1);
            markerSlot.GetComponent<setMarkerSlotText>().setMarkerText();
            markerSlot.tag = "correctionLetterTag";
            markerSlot.name = correctWord.Substring(i, 1) + "_x";
        }
        mascotParent.GetComponent<mascotWrongWord>().correctionObject = correctionObject;
    }

    /// <summary>
    /// The word of that picture id in the current language, or string.Empty.
    /// </summary>
    public string getWordfromID(string id) {
        return findInDictionary(getLanguage(), 0, id, 1);
    }

    /// <summary>
    /// "der", "die" or "das" of a noun of the German dictionary, or string.Empty.
    /// </summary>
    public string getArtikelOfWord(string word) {
        return findInDictionary("de", 1, word, 2);
    }

    /// <summary>
    /// True opens the question screen on a random word of the current dictionary; false closes it.
    /// </summary>
    public void setQuestionScreen(bool _state) {
        if (_state) {
            string[] lines = getDictionaryLines(getLanguage());
            string[] fields = lines[Random.Range(0, lines.Length)].Trim().Split(';');
            string resourceName = "Textures/wordImages/pic_" + fields[0];
            questionScreenObject.GetComponent<Image>().sprite = Resources.Load<Sprite>(resourceName);
            questionScreenObject.GetComponent<questionLetterBoxesControl>().wordId = int.Parse(fields[0]);
            questionScreenObject.GetComponent<questionLetterBoxesControl>().questionWord = fields[1];
        }
        questionScreenObject.SetActive(_state);
    }

    public void closeQuestionScreen() {
        setQuestionScreen(false);
    }

    string getLanguage() {
        return this.gameObject.GetComponent<mainControl>().getCurrentLanguage;
    }

    /// <summary>
    /// One word a line: "id;WORD", German "id;WORD;artikel".
    /// </summary>
    string[] getDictionaryLines(string _lng) {
        string resourceName = "Dictionaries/Words/" + _lng;
        return Resources.Load<TextAsset>(resourceName).text.Split(new char[] { '\r', '\n' }, System.StringSplitOptions.RemoveEmptyEntries);
    }

    /// <summary>
    /// Field _resultInd of the first line whose field _keyInd is _key, or string.Empty.
    /// </summary>
    string findInDictionary(string _lng, int _keyInd, string _key, int _resultInd) {
        string[] lines = getDictionaryLines(_lng);
        for (int i = 0; i < lines.Length; i++) {
            string[] fields = lines[i].Trim().Split(';');
            if (fields[_keyInd] == _key && fields.Length > _resultInd) {
                return fields[_resultInd];
            }
        }
        return string.Empty;
    }
}
