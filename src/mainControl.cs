/*
 * Turns touches on 3D objects and UI button events into spoken audio and captions in one of three
 * language codes, "tr", "eng" or "de". Update finds the language object when it appears, then,
 * while is3DTouchActive is set, raycasts the first new touch and dispatches on the tag of the hit
 * object. Each play method builds a Resources path from a sound folder and the language code and
 * loads clips by name. Multi-part speech goes through playBelsavex3DClips into the PlaySoundArray
 * coroutine, which plays clips back to back and shows each one's text in the caption object.
 * pleaseSilent runs before each play, so a new sound cancels a running sequence. Numbers and
 * calculations are first turned into space-separated words, and each word is itself a clip file
 * name.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Needs an AudioSource, a WordControl and a WordSimilarityControl on the same GameObject, and a
/// CanvasScaler on the parent, because the methods fetch them with GetComponent and use them
/// without null checks.
/// </summary>
public class mainControl : MonoBehaviour
{

    RaycastHit hit;
    Ray ray;
    /// <summary>
    /// The one AudioSource on this object plays every sound, so assigning a new clip and calling
    /// Play replaces whatever was playing.
    /// </summary>
    AudioSource auSource;
    /// <summary>
    /// The caption object, found by tag in Start. PlaySoundArray writes each clip's text into its
    /// Text component and pleaseSilent clears it.
    /// </summary>
    GameObject audio2TextObject;

    /// <summary>
    /// Holds "tr", "eng" or "de". The code serves both as a folder name in resource paths and as
    /// the switch that picks the number and calculation converters.
    /// </summary>
    string currentLanguage;
    /// <summary>
    /// Stays null until an object tagged "currentLanguage" exists. Unity's null check is also true
    /// after that object is destroyed, so Update then searches again.
    /// </summary>
    GameObject currentLanguageObject;

    float refResolutionScale_Y;

    /// <summary>
    /// Gates 3D touch handling. askQuestionButtonEvent and mascotObjectTouchedFunc clear it while a
    /// screen is open, and the close and select handlers set it again.
    /// </summary>
    bool is3DTouchActive = true;

    public string getCurrentLanguage
    {
        get
        {
            return currentLanguage;
        }
    }

    /// <summary>
    /// Awake runs before any Start, so getCurrentLanguage already returns "tr" when other
    /// components read it in their Start.
    /// </summary>
    void Awake()
    {
        currentLanguage = "tr";
    }
    void Start()
    {
        // Precondition: an object with this tag and a Text component must exist when Start runs,
        // because pleaseSilent and PlaySoundArray use it without a null check.
        audio2TextObject = GameObject.FindGameObjectWithTag("audio2TextObjectTag");

        // Screen.height is an int and referenceResolution.y is a float, so this is float division.
        // For example, 1920 / 1280 gives 1.5.
        refResolutionScale_Y = Screen.height / transform.parent.GetComponent<CanvasScaler>().referenceResolution.y;
        auSource = gameObject.GetComponent<AudioSource>();
        // With looping off, a clip ends on its own, which matches PlaySoundArray waiting exactly
        // one clip length per entry.
        auSource.loop = false;
    }

    void Update()
    {
        if (currentLanguageObject == null)
        {
            // FindWithTag runs every frame until a match appears. setLanguage then runs once for
            // each object found.
            currentLanguageObject = GameObject.FindWithTag("currentLanguage");

            if (currentLanguageObject != null)
            {
                setLanguage();
            }
        }

        if (is3DTouchActive)
        {
            screen3DTouchControl();
        }        
    }

    void screen3DTouchControl()
    {
        // Only the first finger and only its Began phase count, so a held finger fires once and
        // further fingers are ignored.
        if (Input.touches.Length > 0 && Input.GetTouch(0).phase ==TouchPhase.Began)
        {
            touchEvent(new Vector3(Input.GetTouch(0).position.x, Input.GetTouch(0).position.y, 0f));
        }
    }

    void touchEvent(Vector3 _spos)
    {
        // Camera.main needs a camera tagged MainCamera. Physics.Raycast hits only 3D colliders and
        // reports the nearest one.
        ray = Camera.main.ScreenPointToRay(_spos);
        
        if (Physics.Raycast(ray, out hit))
        {
            // Tags are compared as exact strings and the first matching branch wins. A hit object
            // whose tag matches none of them produces no sound.
            if (hit.transform.tag == "letter")
            {
                playLetterSound(hit.transform, currentLanguage);
            }
            else if (hit.transform.tag == "readWord")
            {
                // The readWord string may hold "article:word", which playWordSound plays as two
                // clips.
                playWordSound(hit.transform.gameObject.GetComponent<readWordScript>().readWord, currentLanguage);
            }
            else if (hit.transform.tag == "readCalculationTag")
            {
                // A language code other than the three listed plays nothing for a calculation.
                if (currentLanguage == "tr")
                {
                    playCalculationSound_tr(hit.transform.gameObject.GetComponent<reaadCalculationScript>().readCalculationString);
                }
                else if (currentLanguage == "eng")
                {
                    playCalculationSound_eng(hit.transform.gameObject.GetComponent<reaadCalculationScript>().readCalculationString);
                }
                else if (currentLanguage == "de")
                {
                    playCalculationSound_de(hit.transform.gameObject.GetComponent<reaadCalculationScript>().readCalculationString);
                }
            }
            else if (hit.transform.tag == "markerSlotTag")
            {
                hit.transform.GetComponent<setMarkerSlotText>().setMarkerText();
                playIntroSound();
                // Retagging sends later touches on this slot to the mathSymbol branch, so
                // setMarkerText and the intro sound run only on the first touch.
                hit.transform.tag = "mathSymbol";
            }
            else if (hit.transform.tag == "mathSymbol")
            {
                int num = 0;
                // Only the first character of the name is parsed. A name such as "7_2" speaks the
                // single digit 7, never a multi-digit number.
                bool status = int.TryParse(hit.transform.name[0].ToString(), out num);

                if (status)
                {
                    playNumberSound(num, currentLanguage);
                }
                else
                {
                    string symbolName = hit.transform.name;
                    // Drops the last two characters, so "Plus_1" becomes "plus" and then
                    // "plus_symbol". The name must be at least two characters long, or Substring
                    // throws.
                    symbolName = symbolName.Substring(0, symbolName.Length - 2).ToLower();
                    symbolName += "_symbol";
                    playSymbolSound(symbolName, currentLanguage);
                }
            }
            else if (hit.transform.tag == "animSoundTag")
            {
                playItemSound(hit.transform.gameObject);
            }
            else if (hit.transform.tag == "introSoundTag")
            {
                playIntroSound();
            }
            else if (hit.transform.tag == "movingAnimObjectTag")
            {
                // A moving object speaks the sound of its parentObject, so playItemSound reads the
                // name of that object's parent.
                playItemSound(hit.transform.GetComponent<movingAnimationObjectScript>().parentObject);
            }
            else if (hit.transform.tag == "mascotTag")
            {
                mascotObjectTouchedFunc(hit.transform.gameObject);
            }
            else if (hit.transform.tag == "correctionLetterTag")
            {
                // Only the first character of the name is used, and the string overload plays the
                // letter alone, without an associated word.
                playLetterSound(hit.transform.name[0].ToString(), currentLanguage);
            }
        }
    }    

    /// <summary>
    /// Plays a two-clip sequence: the letter, then the word linked to the letter's texture ID. If
    /// the object has no letterTextureControl, it returns after silencing and plays nothing.
    /// </summary>
    void playLetterSound(Transform _trLetter, string _lng)
    {
        pleaseSilent();
        
        //burada birden fazla clip oynayacak..
        //2. clip kelimeye göre pronounce edilir (örn; "bread")
        if (_trLetter.GetComponent<letterTextureControl>() == null)
        {
            return;
        }

        string textureId = _trLetter.GetComponent<letterTextureControl>().textureID;
        string letter = _trLetter.name[0].ToString();

        // WordControl maps the texture ID to a word. That word is both the clip name in the word
        // folder and the caption shown while it plays.
        string assocWord = gameObject.GetComponent<WordControl>().getWordfromID(textureId);

        Belsavex3dSoundClip[] k3sClips = new Belsavex3dSoundClip[2];       //sound clips array..

        k3sClips[0] = new Belsavex3dSoundClip();
        k3sClips[1] = new Belsavex3dSoundClip();

        string resourcePath = "Sounds/letterSounds/" + _lng + "/";

        // The clip is looked up under the lower-case form, falling back to "noLetter" in the same
        // folder, while the caption keeps the letter as written in the object name.
        k3sClips[0].setClipVariables(getAudioClip(resourcePath, convertLowerCase(letter), "noLetter"),letter);

        resourcePath = "Sounds/wordSounds/" + _lng + "/";

        // There is no fallback name for the word clip. When the load gives null, PlaySoundArray
        // skips this entry and only the letter plays.
        k3sClips[1].setClipVariables(getAudioClip(resourcePath, assocWord), assocWord);

        StartCoroutine(PlaySoundArray(k3sClips));
    }
    /// <summary>
    /// Plays one letter clip with no caption, from the letter folder of _lng, falling back to
    /// "noLetter". It returns without playing when neither clip loads.
    /// </summary>
    public void playLetterSound(string _letter, string _lng)
    {
        pleaseSilent();

        if (auSource.isPlaying)
        {
            auSource.Stop();
        }

        string letterStr = convertLowerCase(_letter);

        string resourcePath = "Sounds/letterSounds/"+_lng + "/";
        AudioClip clip = getAudioClip(resourcePath, letterStr, "noLetter");
        if (clip == null)
        {
            return;
        }
        auSource.clip = clip;

        if (!auSource.isPlaying)
        {
            auSource.Play();
        }
    }

    /// <summary>
    /// Every path ends in playBelsavex3DClips, which silences running sequences first. Clip names
    /// and captions are the same strings.
    /// </summary>
    public void playWordSound(string _word, string _lng)
    {
        if (auSource.isPlaying)
        {
            auSource.Stop();
        }

        string resourcePath = "Sounds/wordSounds/" + _lng + "/";

        // The split happens only at the first colon. For "die:Mutter", Substring gives "die" and
        // Remove drops everything up to and including the colon, leaving "Mutter". Any later
        // colons stay in the second part.
        int ind = _word.IndexOf(":");
        if (ind >= 0)
        {
            //"der:Bruder" içinden "der" ve "Bruder" bölünür..
            string[] clipNames = new string[2];
            clipNames[0] = _word.Substring(0, ind);
            clipNames[1] = _word.Remove(0, ind + 1);
            playBelsavex3DClips(resourcePath, clipNames, clipNames);
        }
        else
        {
            string[] clipNames = new string[] { _word };
            // Only a single word gets the "noSound" fallback. The two-part path passes none, so a
            // missing part is skipped.
            playBelsavex3DClips(resourcePath, clipNames, clipNames, "noSound");
        }
    }

    public void setLanguage()
    {
        // Maps the display name to a code. An unrecognised name leaves currentLanguage unchanged,
        // but the screen refresh below still runs.
        string lng = currentLanguageObject.GetComponent<languageControlScript>().strCurrentLanguage;

        if (lng == "Türkçe")
        {
            currentLanguage = "tr";
        }
        else if (lng == "English")
        {
            currentLanguage = "eng";
        }
        else if (lng == "Deutsch")
        {
            currentLanguage = "de";
        }

        // If the word-selection screen is open, its candidate list is rebuilt in the new language.
        if (gameObject.GetComponent<WordSimilarityControl>().selectWordScreenObject.activeSelf)
        {
            gameObject.GetComponent<WordSimilarityControl>().setCandidateWordList();
        }
        else
        {
            // Otherwise, a mascot left from an earlier touch has its correction object destroyed,
            // and destroyObject(0f) is called on its parent's animationObjectControl.
            GameObject tempMascotObject = gameObject.GetComponent<WordSimilarityControl>().mascotObject;
            if (tempMascotObject != null)
            {
                if (tempMascotObject.transform.parent.GetComponent<mascotWrongWord>().correctionObject != null)
                {
                    Destroy(tempMascotObject.transform.parent.GetComponent<mascotWrongWord>().correctionObject);
                }
                tempMascotObject.transform.parent.GetComponent<animationObjectControl>().destroyObject(0f);
            }
        }

        // An open question screen is closed and touch is enabled again, so the question cannot
        // stay in the old language.
        if(gameObject.GetComponent<WordControl>().questionScreenObject.activeSelf)
        {
            gameObject.GetComponent<WordControl>().setQuestionScreen(false); 
            is3DTouchActive = true;
        }
    }

    void playItemSound(GameObject _go)
    {
        pleaseSilent();
        if (auSource.isPlaying)
        {
            auSource.Stop();
        }       
        
        // The clip name is the parent's name up to its first underscore, so a parent named
        // "cat_walk" loads "sound_cat". A parent name with no underscore makes IndexOf return -1
        // and Substring throw.
        string animationName = _go.transform.parent.name;
        string itemSoundName = animationName.Substring(0, animationName.IndexOf("_"));

        //nesneye özel ses çalsın..
        string resourcePath = "Sounds/animationSounds/";
        string clipNameStr = "sound_" + itemSoundName;
        AudioClip clip = getAudioClip(resourcePath, clipNameStr);
        if (clip == null)
        {
            return;
        }
        auSource.clip = clip;

        if (!auSource.isPlaying)
        {
            auSource.Play();
        }
    }

    void playIntroSound()
    {
        pleaseSilent();

        if (auSource.isPlaying)
        {
            auSource.Stop();
        }

        // One fixed clip with no caption, used both by intro-tagged objects and by the first touch
        // on a marker slot.
        string resourcePath = "Sounds/animationSounds/";
        string clipNameStr = "introSound";
        AudioClip clip = getAudioClip(resourcePath, clipNameStr);
        if (clip == null)
        {
            return;
        }
        auSource.clip = clip;

        if (!auSource.isPlaying)
        {
            auSource.Play();
        }
    }

    /// <summary>
    /// Loads "guiSound_" plus the id, so the default is "guiSound_1". Callers in this file pass 1,
    /// 3 and 4.
    /// </summary>
    public void playGuiSound(int _sId = 1)
    {
        pleaseSilent();
        if (auSource.isPlaying)
        {
            auSource.Stop();
        }

        string resourcePath = "Sounds/guiSounds/";
        string clipNameStr = "guiSound_"+_sId.ToString();
        AudioClip clip = getAudioClip(resourcePath, clipNameStr);
        if (clip == null)
        {
            return;
        }
        auSource.clip = clip;       
        if (!auSource.isPlaying)
        {
            auSource.Play();
        }
    }

    string convertLowerCase(string _letter)
    {
        string lowerCase = string.Empty;
        if (currentLanguage=="tr")
        {
            if (_letter == "I")
                lowerCase = "ı";
            else if (_letter == "İ")
                lowerCase = "i";
            else
                lowerCase = _letter.ToLower();
        }
        else
        {
            if (_letter == "I")
                lowerCase = "i";
            else if (_letter == "İ")
                lowerCase = "%";
            else
                lowerCase = _letter.ToLower();
        }

        return lowerCase;
    }

    /// <summary>
    /// Scans the balloon's children. Each active child overwrites both the text and the language,
    /// so the last active child decides. Precondition: at least one active child with non-empty
    /// text, or readTranslation[0] throws.
    /// </summary>
    public void translationButtonsEvent(GameObject _transBalloonObject)
    {
        int childCount = _transBalloonObject.transform.childCount;
        string readTranslation = string.Empty;
        string language = string.Empty;

        for (int i = 0; i < childCount; i++)
        {
            if (_transBalloonObject.transform.GetChild(i).gameObject.activeSelf)
            {
                Transform tr = _transBalloonObject.transform.GetChild(i);
                // With questionState set, the stored equation is read instead of the visible text.
                if (_transBalloonObject.transform.parent.parent.GetComponent<mathResultControl>().questionState)
                {
                    readTranslation = _transBalloonObject.transform.parent.parent.GetComponent<mathResultControl>().equationString;
                }
                else
                {
                    readTranslation = tr.GetComponent<Text>().text;                    
                }
                
                if (tr.name.Contains("trText"))
                {
                    language = "tr";
                }
                else if (tr.name.Contains("engText"))
                {
                    language = "eng";
                }
                else if (tr.name.Contains("deText"))
                {
                    language = "de";
                }
            }
        }

        int num = 0;
        // Classifies the text: "12" parses and is spoken as a number, "2.5" or "3+4=7" fail to
        // parse but start with a digit, '-' or '.' and go to a calculation reader, and "Apfel" is
        // read as a word. "-5" parses as an int and so goes down the number path.
        bool status = int.TryParse(readTranslation, out num);

        if (status)
        {
            playNumberSound(num, language);
        }
        else if (char.IsNumber(readTranslation[0]) || readTranslation[0]=='-' || readTranslation[0] == '.')
        {
            //bu bir hesaplama..
            if (language == "tr")
            {
                playCalculationSound_tr(readTranslation);
            }
            else if (language == "eng")
            {
                playCalculationSound_eng(readTranslation);
            }
            else if (language == "de")
            {
                playCalculationSound_de(readTranslation);
            }
        }
        else
        {
            //bu bir kelime..
            playWordSound(readTranslation, language);
        }

    }

    public void changeTranslationLanguageButtonEvent(GameObject _transWordObject)
    {
        // After the translation state is switched to the current language, GUI sound 1 plays as
        // feedback.
        _transWordObject.GetComponent<translationWordControlScript>().setTranslationState(currentLanguage);

        playGuiSound(1);
    }

    public void askQuestionButtonEvent()
    {
        // closeSelectWordScreen sets is3DTouchActive to true, so it must run before touch is
        // turned off here. The other order would leave touch enabled under the question screen.
        closeSelectWordScreen();
        gameObject.GetComponent<WordControl>().setQuestionScreen(true);
        is3DTouchActive = false;
        playGuiSound(3);
    }
    public void closeQuestionScreenButtonEvent()
    {
        // Undoes askQuestionButtonEvent: touch is enabled again and GUI sound 4 plays.
        // mascotObjectTouchedFunc also calls this.
        gameObject.GetComponent<WordControl>().closeQuestionScreen();
        is3DTouchActive = true;
        playGuiSound(4);
    }
    
    public void questionImageButtonEvent()
    {
        // GetComponentInParent also checks the object itself, so questionLetterBoxesControl may
        // sit on the question screen or on any ancestor.
        int wordId = gameObject.GetComponent<WordControl>().questionScreenObject.GetComponentInParent<questionLetterBoxesControl>().wordId;
        string questionWord = gameObject.GetComponent<WordControl>().questionScreenObject.GetComponentInParent<questionLetterBoxesControl>().questionWord;

        pleaseSilent();

        Belsavex3dSoundClip[] k3sClips = new Belsavex3dSoundClip[2];
        k3sClips[0] = new Belsavex3dSoundClip();
        k3sClips[1] = new Belsavex3dSoundClip();

        //nesneye özel ses çalsın..
        string resourcePath = "Sounds/animationSounds/";
        string clipNameStr = "sound_" + wordId.ToString();      

        // Two clips play in order, the object's own sound and then the question word in the
        // current language. Both have null captions.
        k3sClips[0].setClipVariables(getAudioClip(resourcePath, clipNameStr), null);

        //kelimeyi tekrar okuması için..
        resourcePath = "Sounds/wordSounds/" + currentLanguage + "/";
        k3sClips[1].setClipVariables(getAudioClip(resourcePath, questionWord), null);       

        StartCoroutine(PlaySoundArray(k3sClips));
    }

    public void selectWordButtonEvent(Text _textObject)
    {
        // Closing the screen and enabling touch happen before the word plays, whatever the
        // language.
        gameObject.GetComponent<WordSimilarityControl>().closeScreen();
        is3DTouchActive = true;
        //Okunan kelime bir isim ise artikelle birlikte okunmalı..
        if (currentLanguage == "de")
        {
            // For German, a found article is joined as "article:word", for example "der" and
            // "Hund" as "der:Hund", so playWordSound plays the article and then the noun. An empty
            // article falls back to the bare word.
            string artikelStr = gameObject.GetComponent<WordControl>().getArtikelOfWord(_textObject.text);
            if (artikelStr != string.Empty)
            {
                playWordSound(artikelStr + ":" + _textObject.text, currentLanguage);
            }
            else
            {
                playWordSound(_textObject.text, currentLanguage);
            }
        }
        else
        {
            playWordSound(_textObject.text, currentLanguage);
        }

        // Only a touched mascot leads here with mascotObject set. It stops walking, runs the
        // kitapAcma and final animations, and receives correct-word markers built from its parent,
        // its first letter object, the chosen word and its stored wrong word.
        if (gameObject.GetComponent<WordSimilarityControl>().mascotObject!=null)
        {
            gameObject.GetComponent<WordSimilarityControl>().mascotObject.transform.GetComponent<Animator>().SetBool("walkingState", false);

            gameObject.GetComponent<WordSimilarityControl>().mascotObject.transform.GetComponent<Animator>().SetBool("kitapAcma", true);
            gameObject.GetComponent<WordSimilarityControl>().mascotObject.GetComponent<Animator>().SetBool("final", true);

            gameObject.GetComponent<WordControl>().createCorrectWordMarkers(gameObject.GetComponent<WordSimilarityControl>().mascotObject.transform.parent.gameObject, 
                                                                                gameObject.GetComponent<WordSimilarityControl>().mascotObject.transform.parent.GetComponent<animationObjectControl>().firstLetterObject, 
                                                                                _textObject.text, 
                                                                                gameObject.GetComponent<WordSimilarityControl>().mascotObject.transform.parent.GetComponent<mascotWrongWord>().wrongWrittenWord);
        }
    }
    /// <summary>
    /// Closes the selection screen and resumes a stored mascot's walk, reversing
    /// mascotObjectTouchedFunc. It does nothing more when there is no mascot, or when the mascot's
    /// correction object carries an animationObjectControl, which leaves that mascot stopped.
    /// </summary>
    public void closeSelectWordScreen()
    {
        gameObject.GetComponent<WordSimilarityControl>().closeScreen();

        is3DTouchActive = true;

        if (gameObject.GetComponent<WordSimilarityControl>().mascotObject == null)
        {
            return;
        }
        if (gameObject.GetComponent<WordSimilarityControl>().mascotObject.transform.parent.GetComponent<mascotWrongWord>().correctionObject != null
            && gameObject.GetComponent<WordSimilarityControl>().mascotObject.transform.parent.GetComponent<mascotWrongWord>().correctionObject.GetComponent<animationObjectControl>() != null)
        {
            return;
        }
        gameObject.GetComponent<WordSimilarityControl>().mascotObject.GetComponent<Animator>().SetBool("kitapAcma", false);
        gameObject.GetComponent<WordSimilarityControl>().mascotObject.GetComponent<Animator>().SetBool("final", false);

        gameObject.GetComponent<WordSimilarityControl>().mascotObject.GetComponent<Animator>().SetBool("walkingState", true);
        gameObject.GetComponent<WordSimilarityControl>().mascotObject.transform.parent.GetComponent<mascotWalkingScript>().enabled= true;
        gameObject.GetComponent<WordSimilarityControl>().mascotObject.transform.parent.GetComponent<mascotWalkingScript>().startWalk = true;
    }

    void playNumberSound(int _number,string _lng)
    {      
        pleaseSilent();

        if (auSource.isPlaying)
        {
            auSource.Stop();
        }

        // Numbers come from the shared SymbolsAndNumbers folder of the given language, one clip
        // per word.
        string resourcePath = "Sounds/mathSounds/SymbolsAndNumbers/" + _lng + "/";
        string readCurrentNumber = null;

        if (_lng == "tr")
        {
            readCurrentNumber = NumberToWords_turkish(_number);            
        }
        else if (_lng == "eng")
        {
            readCurrentNumber = NumberToWords_english(_number);
        }
        else if (_lng == "de")
        {
            // The German converter gives "ein" for 1, and only a whole 1 or -1 is replaced here
            // with "eins". A 1 inside a larger number keeps the converter's form.
            if (_number == 1)
            {
                readCurrentNumber = "eins";
            }
            else if (_number == -1)
            {
                readCurrentNumber = "minus eins";
            }
            else
            {
                readCurrentNumber = NumberToWords_deutsch(_number);
            }
        }

        // Precondition: _lng must be one of the three codes, or readCurrentNumber stays null and
        // Split throws. For example, in English 2005 becomes "two thousand five", which yields the
        // clips "two", "thousand" and "five".
        string[] clipNames = readCurrentNumber.Split(' ');

        playBelsavex3DClips(resourcePath, clipNames, clipNames); 
    }

    void playSymbolSound(string name, string _lng)
    {
        pleaseSilent();

        if (auSource.isPlaying)
        {
            auSource.Stop();
        }

        string resourcePath = "Sounds/mathSounds/SymbolsAndNumbers/" + _lng + "/";
        // For plus, minus, multiple, divide and equal only the caption changes and the clip name
        // stays the key, such as "plus_symbol". For infinity, nan and point the clip name is
        // replaced as well. An unknown key keeps its own name as the clip and gets an empty
        // caption.
        string soundText = string.Empty;
        if (_lng == "tr")
        {
            if (name == "plus_symbol")
            {
                soundText = "toplama işareti";
            }
            else if (name == "minus_symbol")
            {
                soundText = "çıkarma işareti";
            }
            else if (name == "multiple_symbol")
            {
                soundText = "çarpma işareti";
            }
            else if (name == "divide_symbol")
            {
                soundText = "bölme işareti";
            }
            else if (name == "equal_symbol")
            {
                soundText = "eşittir işareti";
            }
            else if (name == "infinity_symbol")
            {
                soundText = "sonsuz";
                name = soundText;
            }
            else if (name == "nan_symbol")
            {
                soundText = "sayı değildir";
                name = "sayı_değildir";
            }
            else if (name == "point_symbol" || name == ",_symbol")
            {
                soundText = "nokta";
                name = soundText;
            }
        }
        else if (_lng == "eng")
        {
            if (name == "plus_symbol")
            {
                soundText = "addition symbol";
            }
            else if (name == "minus_symbol")
            {
                soundText = "subtraction symbol";
            }
            else if (name == "multiple_symbol")
            {
                soundText = "multiplication symbol";
            }
            else if (name == "divide_symbol")
            {
                soundText = "division symbol";
            }
            else if (name == "equal_symbol")
            {
                soundText = "equal symbol";
            }
            else if (name == "infinity_symbol")
            {
                soundText = "infinity";
                name = soundText;
            }
            else if (name == "nan_symbol")
            {
                soundText = "not a number";
                name = "NaN";
            }
            else if (name == "point_symbol" || name==",_symbol")
            {
                soundText = "point";
                name = soundText;
            }
        }
        else if (_lng == "de")
        {
            if (name == "plus_symbol")
            {
                soundText = "Pluszeichen";
            }
            else if (name == "minus_symbol")
            {
                soundText = "Minuszeichen";
            }
            else if (name == "multiple_symbol")
            {
                soundText = "Mal zeichen";
            }
            else if (name == "divide_symbol")
            {
                soundText = "Teilungszeichen";
            }
            else if (name == "equal_symbol")
            {
                soundText = "Gleichheitszeichen";
            }
            else if (name == "infinity_symbol")
            {
                soundText = "Unendliche";
                name = "unendliche";
            }
            else if (name == "nan_symbol")
            {
                soundText = "undefiniert";
                name = "undefiniert";
            }
            else if (name == "point_symbol" || name == ",_symbol")
            {
                soundText = "Komma";
                name = "komma";
            }
        }

        // A one-entry sequence lets PlaySoundArray show the caption and clear it when the clip
        // ends.
        Belsavex3dSoundClip[] k3sClips = new Belsavex3dSoundClip[1];       //sound clips array..

        k3sClips[0] = new Belsavex3dSoundClip();

        k3sClips[0].setClipVariables(getAudioClip(resourcePath, name), soundText);       

        StartCoroutine(PlaySoundArray(k3sClips));
    }

    /// <summary>
    /// Works the same way as playCalculationSound_eng with Turkish words and the tr clip folder.
    /// Every emitted word, including "sayı_değildir", must exist as a clip.
    /// </summary>
    void playCalculationSound_tr(string _word)
    {
        pleaseSilent();
        if (auSource.isPlaying)
        {
            auSource.Stop();
        }
        
        string resourcePath = "Sounds/mathSounds/SymbolsAndNumbers/tr/";
        string strReadingCalculation = string.Empty;
        string strCurrentNumber = string.Empty;

        bool isPoint = false;

        // Precondition: _word is not empty. The first character is handled outside the loop: a
        // leading '-' or '.' becomes a word, and anything else starts the first number.
        if (_word[0] == '-')
        {
            strReadingCalculation = "eksi ";
        }
        else if (_word[0] == '.')
        {
            strReadingCalculation = "nokta ";
            isPoint = true;
        }
        else strCurrentNumber = _word[0].ToString();

        for (int i = 1; i < _word.Length; i++)
        {
            if (char.IsDigit(_word[i]))
            {
                strCurrentNumber += _word[i].ToString();
                if (i == _word.Length - 1)
                {
                    if (isPoint)
                    {
                        strReadingCalculation += number2string_afterPoint(strCurrentNumber,"tr");
                        isPoint = false;
                    }
                    else
                    {
                        strReadingCalculation += strDigits2StrWords(strCurrentNumber, "tr");
                    }
                }
                continue;
            }
            else
            {
                if (_word[i] == '=' && strCurrentNumber==string.Empty)
                {
                    strReadingCalculation += " eşittir ";
                    continue;
                }
                else if (_word[i] == '.' || _word[i] == ',')
                {
                    if (strCurrentNumber == string.Empty)
                    {
                        strReadingCalculation += " nokta ";
                        isPoint = true;
                        continue;
                    }
                }
            }

            if (isPoint)
            {
                strReadingCalculation += number2string_afterPoint(strCurrentNumber, "tr");
                isPoint = false;
            }
            else
            {
                strReadingCalculation += strDigits2StrWords(strCurrentNumber, "tr");
            }

            if (_word[i] == '+')
            {
                strReadingCalculation += " artı ";
            }
            else if (_word[i] == '-')
            {
                strReadingCalculation += " eksi ";
            }
            else if (_word[i] == '/')
            {
                strReadingCalculation += " bölü ";
            }
            else if (_word[i] == '*')
            {
                strReadingCalculation += " çarpı ";
            }
            else if (_word[i] == '=')
            {
                strReadingCalculation += " eşittir ";
            }
            else if (_word[i] == '.' || _word[i] == ',')
            {
                strReadingCalculation += " nokta ";
                isPoint = true;
            }

            strCurrentNumber = string.Empty;
        }

        if ((_word.IndexOf("NaN")) > 0)
        {
            strReadingCalculation += " sayı_değildir";
        }
        if ((_word.IndexOf("∞")) > 0)
        {
            strReadingCalculation += " sonsuz";
        }

        // Split on single spaces yields empty entries wherever two spaces meet, for example "iki
        // artı" from " artı " after a number; playBelsavex3DClips skips those entries. Each
        // remaining word must match a clip file name, which is why multi-word tokens use
        // underscores such as "sayı_değildir".
        string[] clipNames = strReadingCalculation.Split(' ');

        playBelsavex3DClips(resourcePath, clipNames, clipNames);
    }

    /// <summary>
    /// Reads an expression one character at a time. Digits collect in strCurrentNumber. A non-digit
    /// flushes the pending number as whole-number words, or as single digits after a point, then
    /// appends the operator's word. "2.5*4=10" gives "two point five  times four equals ten", and
    /// the empty entry from the double space is skipped later.
    /// </summary>
    void playCalculationSound_eng(string _word)
    {
        pleaseSilent();
        if (auSource.isPlaying)
        {
            auSource.Stop();
        }

        string resourcePath = "Sounds/mathSounds/SymbolsAndNumbers/eng/";
        string strReadingCalculation = string.Empty;
        string strCurrentNumber = string.Empty;

        bool isPoint = false;

        if (_word[0] == '-')
        {
            strReadingCalculation = "minus ";
        }
        else if (_word[0] == '.')
        {
            strReadingCalculation = "point ";
            isPoint = true;
        }
        else strCurrentNumber = _word[0].ToString();

        for (int i = 1; i < _word.Length; i++)
        {
            // The pending number is flushed here on the last character, because no later non-digit
            // will trigger the flush.
            if (char.IsDigit(_word[i]))
            {
                strCurrentNumber += _word[i].ToString();
                if (i == _word.Length - 1)
                {
                    if (isPoint)
                    {
                        strReadingCalculation += number2string_afterPoint(strCurrentNumber, "eng");
                        isPoint = false;
                    }
                    else
                    {
                        strReadingCalculation += strDigits2StrWords(strCurrentNumber, "eng");
                    }
                }
                continue;
            }
            else
            {
                // An '=' with nothing pending, such as right after a '∞' or another operator, adds
                // only the word and must not flush.
                if (_word[i] == '=' && strCurrentNumber == string.Empty)
                {
                    strReadingCalculation += " equals ";
                    continue;
                }
                else if (_word[i] == '.' || _word[i] == ',')
                {
                    if (strCurrentNumber == string.Empty)
                    {
                        strReadingCalculation += " point ";
                        isPoint = true;
                        continue;
                    }
                }
            }

            // Unlisted characters such as the letters of "NaN" or '∞' reach this flush with an
            // empty number. strDigits2StrWords returns null, and appending null adds nothing, so
            // they leave no text.
            if (isPoint)
            {
                strReadingCalculation += number2string_afterPoint(strCurrentNumber, "eng");
                isPoint = false;
            }
            else
            {
                strReadingCalculation += strDigits2StrWords(strCurrentNumber, "eng");
            }

            if (_word[i] == '+')
            {
                strReadingCalculation += " plus ";
            }
            else if (_word[i] == '-')
            {
                strReadingCalculation += " minus ";
            }
            else if (_word[i] == '/')
            {
                strReadingCalculation += " divided_by ";
            }
            else if (_word[i] == '*')
            {
                strReadingCalculation += " times ";
            }
            else if (_word[i] == '=')
            {
                strReadingCalculation += " equals ";
            }
            else if (_word[i] == '.' || _word[i] == ',')
            {
                strReadingCalculation += " point ";
                isPoint = true;
            }

            strCurrentNumber = string.Empty;
        }

        // The marker is added only when it appears after the first character. For "5/0=∞" the loop
        // builds "five divided_by zero equals " and this step then appends " infinity".
        if ((_word.IndexOf("NaN")) > 0)
        {
            strReadingCalculation += " NaN";
        }
        if ((_word.IndexOf("∞")) > 0)
        {
            strReadingCalculation += " infinity";
        }

        string[] clipNames = strReadingCalculation.Split(' ');

        playBelsavex3DClips(resourcePath, clipNames, clipNames);
    }

    /// <summary>
    /// Works the same way as playCalculationSound_eng, with German words, "komma" for both '.' and
    /// ',', and multi-word operators joined by underscores so each one stays a single clip name.
    /// </summary>
    void playCalculationSound_de(string _word)
    {
        pleaseSilent();
        if (auSource.isPlaying)
        {
            auSource.Stop();
        }

        string resourcePath = "Sounds/mathSounds/SymbolsAndNumbers/de/";
        string strReadingCalculation = string.Empty;
        string strCurrentNumber = string.Empty;

        bool isPoint = false;

        if (_word[0] == '-')
        {
            strReadingCalculation = "minus ";
        }
        else if (_word[0] == '.')
        {
            strReadingCalculation = "komma ";
            isPoint = true;
        }
        else strCurrentNumber = _word[0].ToString();

        for (int i = 1; i < _word.Length; i++)
        {
            if (char.IsDigit(_word[i]))
            {
                strCurrentNumber += _word[i].ToString();
                if (i == _word.Length - 1)
                {
                    if (isPoint)
                    {
                        strReadingCalculation += number2string_afterPoint(strCurrentNumber, "de");
                        isPoint = false;
                    }
                    else
                    {
                        strReadingCalculation += strDigits2StrWords(strCurrentNumber, "de");
                    }
                }
                continue;
            }
            else
            {
                if (_word[i] == '=' && strCurrentNumber == string.Empty)
                {
                    strReadingCalculation += " ist_gleich ";
                    continue;
                }
                else if (_word[i] == '.' || _word[i] == ',')
                {
                    if (strCurrentNumber == string.Empty)
                    {
                        strReadingCalculation += " komma ";
                        isPoint = true;
                        continue;
                    }
                }
            }

            if (isPoint)
            {
                strReadingCalculation += number2string_afterPoint(strCurrentNumber, "de");
                isPoint = false;
            }
            else
            {
                strReadingCalculation += strDigits2StrWords(strCurrentNumber, "de");
            }

            if (_word[i] == '+')
            {
                strReadingCalculation += " plus ";
            }
            else if (_word[i] == '-')
            {
                strReadingCalculation += " minus ";
            }
            else if (_word[i] == '/')
            {
                strReadingCalculation += " geteilt_durch ";
            }
            else if (_word[i] == '*')
            {
                strReadingCalculation += " mal ";
            }
            else if (_word[i] == '=')
            {
                strReadingCalculation += " ist_gleich ";
            }
            else if (_word[i] == '.' || _word[i] == ',')
            {
                strReadingCalculation += " komma ";
                isPoint = true;
            }

            strCurrentNumber = string.Empty;
        }

        if ((_word.IndexOf("NaN")) > 0)
        {
            strReadingCalculation += " undefiniert";
        }
        if ((_word.IndexOf("∞")) > 0)
        {
            strReadingCalculation += " unendliche";
        }

        string[] clipNames = strReadingCalculation.Split(' ');

        playBelsavex3DClips(resourcePath, clipNames, clipNames);
    }

    /// <summary>
    /// Returns null for an empty or non-numeric string, or a value outside the int range. Callers
    /// append the result to a string, where null adds nothing. A language code other than the three
    /// listed gives an empty string.
    /// </summary>
    string strDigits2StrWords(string _strDigits, string _lng)
    {
        int number = 0;
        string str = string.Empty;
        bool status = int.TryParse(_strDigits, out number);

        if (status)
        {
            if (_lng == "eng")
            {
                str += NumberToWords_english(number);
            }
            else if (_lng == "tr")
            {
                str += NumberToWords_turkish(number);
            }
            else if (_lng == "de")
            {
                str += NumberToWords_deutsch(number);
            }

            return str;
        }
        return null;
    }

    string number2string_afterPoint(string _word, string _lng)
    {
        int currentNum;
        string str = string.Empty;
        //examples: "23.057" digital number, after point read would be; " oh five seven"
        for (int i = 0; i < _word.Length; i++)
        {
            // Each character must be a digit, or int.Parse throws. The calculation readers pass
            // only the digits they collected.
            currentNum = int.Parse(_word[i].ToString());
            // Only English says "oh" for a zero after the point. The other languages use their
            // converter's word for zero, and every digit gets a trailing space.
            if (_lng == "eng" && currentNum == 0)
            {
                str += "oh ";
                continue;
            }
            else if (_lng == "eng")
            {
                str += NumberToWords_english(currentNum) + " ";
            }
            else if (_lng == "tr")
            {
                str += NumberToWords_turkish(currentNum) + " ";
            }
            else if (_lng == "de")
            {
                str += NumberToWords_deutsch(currentNum) + " ";
            }
        }

        return str;
    }

    /// <summary>
    /// Plays non-null clips back to back without captions. Each wait lasts one clip length in
    /// scaled time, so Time.timeScale stretches or stops the gaps.
    /// </summary>
    IEnumerator PlaySoundArray(AudioClip[] _auClips)
    {
        if (auSource.isPlaying)
        {
            auSource.Stop();
        }
        for (int i = 0; i < _auClips.Length; i++)
        {
            if (_auClips[i] == null)
            {
                continue;
            }
            auSource.clip = _auClips[i];
            auSource.Play();

            yield return new WaitForSeconds(_auClips[i].length);
        }

        yield return null;
    }
    /// <summary>
    /// Expects every entry to be a non-null object, as playBelsavex3DClips provides, and skips
    /// entries whose clip is null. If pleaseSilent stops the sequence partway, it also clears the
    /// caption that this loop would otherwise clear at the end.
    /// </summary>
    IEnumerator PlaySoundArray(Belsavex3dSoundClip[] _k3dClips)
    {
        if (auSource.isPlaying)
        {
            auSource.Stop();
        }
        for (int i = 0; i < _k3dClips.Length; i++)
        {
            if (_k3dClips[i].getAudioClip() == null)
            {
                continue;
            }
            
            // The caption switches with each clip, so the text on screen matches the word being
            // heard.
            audio2TextObject.GetComponent<Text>().text = _k3dClips[i].getAudioText();
            auSource.clip = _k3dClips[i].getAudioClip();
            auSource.Play();

            yield return new WaitForSeconds(_k3dClips[i].getAudioClip().length);
        }

        audio2TextObject.GetComponent<Text>().text = string.Empty;

        yield return null;
    }

    /// <summary>
    /// Builds the text from millions down through thousands and hundreds by recursion, with
    /// space-separated words that are also clip names. An exact multiple leaves a trailing space,
    /// as in 300 giving "three hundred ", and the extra empty entry is skipped during playback.
    /// </summary>
    public static string NumberToWords_english(int number)
    {
        if (number == 0)
            return "zero";

        if (number < 0)
            return "minus " + NumberToWords_english(Mathf.Abs(number));
        string words = "";

        if ((number / 1000000) > 0)
        {
            words += NumberToWords_english(number / 1000000) + " million ";
            number %= 1000000;
        }
        if ((number / 1000) > 0)
        {
            words += NumberToWords_english(number / 1000) + " thousand ";
            number %= 1000;
        }
        if ((number / 100) > 0)
        {
            words += NumberToWords_english(number / 100) + " hundred ";
            number %= 100;
        }
        if (number > 0)
        {
            var unitsMap = new[] { "zero", "one", "two", "three", "four", "five", "six", "seven", "eight", "nine", "ten", "eleven", "twelve", "thirteen", "fourteen", "fifteen", "sixteen", "seventeen", "eighteen", "nineteen" };
            var tensMap = new[] { "zero", "ten", "twenty", "thirty", "forty", "fifty", "sixty", "seventy", "eighty", "ninety" };

            if (number < 20)
                words += unitsMap[number];
            else
            {
                words += tensMap[number / 10];
                if ((number % 10) > 0)
                    words += " " + unitsMap[number % 10];
            }
        }
        return words;
    }

    /// <summary>
    /// Same recursion as the English version, but a leading one is dropped before "bin" and "yüz".
    /// For example, 1100 gives "bir" for the thousands, written as "bin ", then "yüz ", for "bin
    /// yüz ". unitsMap covers 0 to 10, so 15 becomes tensMap[1] plus unitsMap[5], "on beş".
    /// </summary>
    public static string NumberToWords_turkish(int number)
    {
        if (number == 0)
            return "sıfır";

        if (number < 0)
            return "eksi " + NumberToWords_turkish(Mathf.Abs(number));
        string words = "";

        if ((number / 1000000) > 0)
        {
            words += NumberToWords_turkish(number / 1000000) + " milyon ";
            number %= 1000000;
        }
        if ((number / 1000) > 0)
        {
            if (NumberToWords_turkish(number / 1000) == "bir")
            {
                words += "bin ";
            }
            else
            {
                words += NumberToWords_turkish(number / 1000) + " bin ";
            }

            number %= 1000;
        }
        if ((number / 100) > 0)
        {
            if (NumberToWords_turkish(number / 100) == "bir")
            {
                words += "yüz ";
            }
            else
            {
                words += NumberToWords_turkish(number / 100) + " yüz ";
            }
            number %= 100;
        }
        if (number > 0)
        {
            var unitsMap = new[] { "sıfır", "bir", "iki", "üç", "dört", "beş", "altı", "yedi", "sekiz", "dokuz", "on" };
            var tensMap = new[] { "sıfır", "on", "yirmi", "otuz", "kırk", "elli", "altmış", "yetmiş", "seksen", "doksan" };

            if (number < 11)
                words += unitsMap[number];
            else
            {
                words += tensMap[number / 10];
                if ((number % 10) > 0)
                    words += " " + unitsMap[number % 10];
            }
        }
        return words;
    }

    /// <summary>
    /// Puts the units before the tens, joined by "und", so 21 becomes "ein und zwanzig", three
    /// clips. Exactly one million is the single token "eineMillion", and two or more take
    /// "millionen" after the recursive count.
    /// </summary>
    public static string NumberToWords_deutsch(int number)
    {
        if (number == 0)
            return "null";

        if (number < 0)
            return "minus " + NumberToWords_deutsch(Mathf.Abs(number));
        string words = "";

        if ((number / 1000000) == 1)
        {
            words += " eineMillion ";
            number %= 1000000;
        }
        else if ((number / 1000000) >= 2)
        {
            words += NumberToWords_deutsch(number / 1000000) + " millionen ";
            number %= 1000000;
        }

        if ((number / 1000) > 0)
        {
            words += NumberToWords_deutsch(number / 1000) + " tausend ";
            number %= 1000;
        }
        if ((number / 100) > 0)
        {
            words += NumberToWords_deutsch(number / 100) + " hundert ";
            number %= 100;
        }
        if (number > 0)
        {
            var unitsMap = new[] { "null", "ein", "zwei", "drei", "vier", "fünf", "sechs", "sieben", "acht", "neun", "zehn", "elf", "zwölf", "dreizehn", "vierzehn", "fünfzehn", "sechszehn", "siebzehn", "achtzehn", "neunzehn" };
            var tensMap = new[] { "null", "zehn", "zwanzig", "dreißig", "vierzig", "fünfzig", "sechzig", "siebzig", "achtzig", "neunzig" };

            if (number < 20)
                words += unitsMap[number];
            else if ((number % 10) > 0)
                words += unitsMap[number % 10] + " und " + tensMap[number / 10];
            else
                words += tensMap[number / 10];
        }
        return words;
    }

    /// <summary>
    /// Resources paths are relative to a Resources folder and have no file extension. When the
    /// first name fails, fileDir plus noClipName is tried, and when noClipName is null that second
    /// path is fileDir alone. Returns null if neither loads.
    /// </summary>
    AudioClip getAudioClip(string fileDir, string clipName,string noClipName =null)
    {
        string resourceFileName = fileDir + clipName;
        AudioClip clip = Resources.Load<AudioClip>(resourceFileName);
        if (clip == null)
        {
            resourceFileName = fileDir + noClipName;
            clip = Resources.Load<AudioClip>(resourceFileName);
            if (clip == null)
            {
                return null;
            }

            return clip;
        }

        return clip;
    }

    /// <summary>
    /// The touched object is the mascot's animated child, and its parent holds the walking script
    /// and the wrong word. Touch is disabled last, because closeQuestionScreenButtonEvent, which
    /// runs just before, sets it to true again. That call also plays GUI sound 4.
    /// </summary>
    void mascotObjectTouchedFunc(GameObject _mascotObject)
    {
        //Change mascot animation and open screen
        //Stop walking..
        _mascotObject.transform.parent.GetComponent<mascotWalkingScript>().startWalk = false;
        _mascotObject.transform.parent.GetComponent<mascotWalkingScript>().enabled= false;
        _mascotObject.transform.GetComponent<Animator>().SetBool("final", false);

        _mascotObject.transform.GetComponent<Animator>().SetBool("walkingState", false);
        _mascotObject.transform.GetComponent<Animator>().SetBool("kitapAcma", true);

        string wrongWord = _mascotObject.transform.parent.GetComponent<mascotWrongWord>().wrongWrittenWord;
        closeQuestionScreenButtonEvent();
        gameObject.GetComponent<WordSimilarityControl>().setCandidateWordList(wrongWord);

        gameObject.GetComponent<WordSimilarityControl>().mascotObject = _mascotObject;

        is3DTouchActive = false;
    }

    void pleaseSilent()
    {
        // Stops every coroutine this component started, which ends any running PlaySoundArray. The
        // clip already playing keeps going until a caller stops the source or replaces its clip.
        StopAllCoroutines();
        audio2TextObject.GetComponent<Text>().text = string.Empty;
    }

    /// <summary>
    /// Builds one clip per name, with the same index in _clipNames and _soundTexts. Blank names
    /// leave an empty Belsavex3dSoundClip in the array, which PlaySoundArray skips because its clip
    /// is null. Callers build names with Split(' '), so double spaces give empty entries that land
    /// here.
    /// </summary>
    void playBelsavex3DClips(string resourcePath, string[] _clipNames, string[] _soundTexts, string noClipName=null)
    {
        // Silencing first stops an earlier sequence from continuing to set clips and captions
        // alongside the new one.
        pleaseSilent();

        //Eğer sonda 2. bir clip daha varsa art arda oynatalım..
        Belsavex3dSoundClip[] k3sClips = new Belsavex3dSoundClip[_clipNames.Length];       //sound clips array..

        for (int i = 0; i < _clipNames.Length; i++) {
            k3sClips[i] = new Belsavex3dSoundClip();
            // A single space is also skipped. The empty object created just above stays at this
            // index, so positions in _clipNames and _soundTexts stay aligned.
            if (_clipNames[i] == " " || _clipNames[i] == string.Empty)
            {
                continue;
            }
            // The same noClipName fallback applies to every entry in the sequence.
            k3sClips[i].setClipVariables(getAudioClip(resourcePath, _clipNames[i], noClipName), _soundTexts[i]);
        }

        StartCoroutine(PlaySoundArray(k3sClips));
    }
}
