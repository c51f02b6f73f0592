/*
 * Reads horizontal chains of tagged math symbol objects as calculation strings, checks them and
 * drives the visual feedback. Each frame, Update copies every symbol's collider state.
 * setMathSymbolsState then clears all per-symbol flags and detection slots about once a second.
 * Unless the question screen is shown, findHorizontalCalculations starts findCalculationWord from
 * each chain's first symbol. findCalculationWord follows right-neighbour names into a string, and
 * checkCalculationWord classifies it through the XPath-based Evaluate. The result picks materials,
 * alarm lights, confetti, stars, read icons or result cubes, and isMathSymbolUsed keeps a chain
 * from being rebuilt until the next refresh.
 */
using System;
using System.IO;
using System.Text.RegularExpressions;
using System.Xml.XPath;
using UnityEngine;

public class NumberControl : MonoBehaviour
{
    /// <summary>
    /// Filled in Awake, before Start sizes isMathSymbolUsed and isObjectEnabled to its length;
    /// every index held in those arrays and in symbolIDs points into this array.
    /// </summary>
    GameObject[] goMathSymbols;
    /// <summary>
    /// Copy of each symbol's BoxCollider enabled flag, refreshed at the top of every Update; a
    /// disabled symbol is never used to start a chain.
    /// </summary>
    private bool[] isObjectEnabled;
    /// <summary>
    /// Sentinel returned by Evaluate when parsing fails; callers compare results to it with == and
    /// treat a match as an unreadable calculation.
    /// </summary>
    const double invalidCalculation = -66666.125;
    /// <summary>
    /// One slot per detected calculation, maxWordSize long; null marks a free slot, and
    /// setMathSymbolsState nulls all of them on each refresh.
    /// </summary>
    string[] strDetectedCalculations;
    /// <summary>
    /// Set once a symbol has been taken into a chain, so findHorizontalCalculations skips it until
    /// the next refresh.
    /// </summary>
    bool[] isMathSymbolUsed;
    /// <summary>
    /// Index 0 is used for digits, points and other plain symbols, 1 for chains that are unreadable
    /// or read from a non-start symbol, and 2 for operators, = and ?.
    /// </summary>
    public Material[] symbolMaterials;
    AudioSource auSource;
    GameObject mainControlObject;
    /// <summary>
    /// Number of calculation slots; it must be set before Start allocates strDetectedCalculations
    /// from it.
    /// </summary>
    int maxWordSize = 10;
    /// <summary>
    /// Seconds of deltaTime accumulated since the last refresh of symbol state.
    /// </summary>
    float sceneRefreshTimer;

    public string[] getValidCalculations {
        get {
            return strDetectedCalculations;
        }
    }

    public int getMaxWordSize {
        get {
            return this.maxWordSize;
        }
    }

    private void Awake() {
        goMathSymbols = GameObject.FindGameObjectsWithTag("mathSymbol");
    }

    // Start is called before the first frame update
    void Start()
    {
        mainControlObject = GameObject.FindGameObjectWithTag("MainControl");
        strDetectedCalculations = new string[maxWordSize];
        isMathSymbolUsed = new bool[goMathSymbols.Length];
        isObjectEnabled = new bool[goMathSymbols.Length];
        auSource = this.gameObject.GetComponent<AudioSource>();
        auSource.loop = false;
        sceneRefreshTimer = 0f;
    }

    // Update is called once per frame
    void Update()
    {
        // Collider state is read before the refresh and before chains are read, so a symbol turned
        // off since the last frame is not used to start a chain.
        for (int i = 0; i < goMathSymbols.Length; i++) {
            this.isObjectEnabled[i] = goMathSymbols[i].GetComponent<BoxCollider>().enabled;
        }
        // The refresh also runs while the question screen is open, so flags and slots keep
        // clearing then too.
        setMathSymbolsState();
        // Needs a WordControl on the same object; while its question screen is active, no new
        // chains are read.
        if (this.gameObject.GetComponent<WordControl>().questionScreenObject.activeSelf) {
            return;
        }
        findHorizontalCalculations();
    }

    /// <summary>
    /// Scans symbols in index order and lets only valid chain starts build a calculation word.
    /// </summary>
    void findHorizontalCalculations() {
        for (int i = 0; i < goMathSymbols.Length; i++) {
            if (isMathSymbolUsed[i] || !isObjectEnabled[i]) {
                continue;
            }
            // Symbols flagged isSingle never start a chain here; setMathSymbolsState resets their
            // material instead.
            if (goMathSymbols[i].GetComponent<AdjacentLetterControl>().isSingle) {
                /* SINGLE NUMBER */
                continue;
            }
            // Only a chain's leftmost symbol builds the word, so each chain is read at most once
            // per refresh.
            if (isFirstSymbol(goMathSymbols[i])) {
                /* FIRST LETTER */
                int availableWordInd = getAvailableWordSlotInd();
                // While all maxWordSize slots hold strings, further chains wait until a slot is
                // freed or the next refresh.
                if (availableWordInd == -1)
                    continue;
                isMathSymbolUsed[i] = true;
                findCalculationWord(i, availableWordInd);
            } else {
                // A symbol that is not a valid start (it has a left neighbour, or is a leading
                // operator) marks itself used and paints itself and everything to its right with
                // material 1. If the chain's start comes later in the loop, findCalculationWord
                // repaints those symbols.
                isMathSymbolUsed[i] = true;
                setCalculationTexture(goMathSymbols[i], 1);
            }
        }
    }

    /// <summary>
    /// Throttles the reset to roughly once a second. After more than 1 second of accumulated
    /// deltaTime, it clears every symbol's used flag, calculation string and right/wrong states,
    /// restores material 0 on isSingle symbols, empties all slots and restarts the timer. Between
    /// resets, detected chains keep their state and are not read again.
    /// </summary>
    void setMathSymbolsState() {
        sceneRefreshTimer += Time.deltaTime;
        if (sceneRefreshTimer <= 1) {
            return;
        }
        //  1 sec to call
        for (int i = 0; i < goMathSymbols.Length; i++) {
            isMathSymbolUsed[i] = false;
            goMathSymbols[i].GetComponent<AdjacentLetterControl>().inCalculationString = null;
            goMathSymbols[i].GetComponent<AdjacentLetterControl>().rightCalculationState = false;
            goMathSymbols[i].GetComponent<AdjacentLetterControl>().wrongCalculationState = false;
            
            if (goMathSymbols[i].GetComponent<AdjacentLetterControl>().isSingle) {
                goMathSymbols[i].transform.Find("letterTexture_2(Clone)").gameObject.GetComponent<MeshRenderer>().material = symbolMaterials[0];
            }
        }
        for (int i = 0; i < this.maxWordSize; i++) {
            strDetectedCalculations[i] = null;
        }
        sceneRefreshTimer = 0;
    }

    /// <summary>
    /// A symbol starts a chain when it has no left neighbour and its name, with the last two
    /// characters dropped, is none of Plus, Multiple, Divide, Question or Equal. For example,
    /// 'Plus_1' becomes 'Plus' and is rejected, while Minus and Point names pass, so a chain may
    /// begin with a sign or a decimal point.
    /// </summary>
    bool isFirstSymbol(GameObject _symbol) {
        string symbolStr = _symbol.name;
        string leftLetterNameStr = _symbol.GetComponent<AdjacentLetterControl>().getLeftLetterName;

        if (leftLetterNameStr == null) {
            if (symbolStr.Length >= 2) {
                symbolStr = symbolStr.Substring(0, symbolStr.Length - 2);
            }
            if (symbolStr == "Plus" || 
                symbolStr == "Multiple" || 
                symbolStr == "Divide" || 
                symbolStr == "Question" || 
                symbolStr == "Equal"
                ) {
                return false;
            }
            return true;
        }
        return false;
    }

    /// <summary>
    /// Returns the first null slot in strDetectedCalculations, or -1 when all maxWordSize slots are
    /// taken.
    /// </summary>
    int getAvailableWordSlotInd() {
        for (int i = 0; i < this.maxWordSize; ++i) {
            if (strDetectedCalculations[i] == null)
                return i;
        }
        return -1;
    }

    /// <summary>
    /// Classifies a chain string, and null means some part failed to evaluate. With '=' at the end,
    /// the left side is evaluated and returned as '?left=value', so '3+4=' gives '?3+4=7'. With '='
    /// inside, both sides are evaluated and compared, giving 'rightCalculation' or
    /// 'wrongCalculation'.
    /// </summary>
    string checkCalculationWord(string _word) {
        // Only the first '=' splits the string into left and right sides.
        int equalSymbolInd = _word.IndexOf("=");
        string leftSide, rightSide;
        if (equalSymbolInd != -1) {
            if (equalSymbolInd == _word.Length - 1) {
                leftSide = _word.Substring(0, _word.Length - 1);
                double calculatedLeftValue = Evaluate(leftSide);
                if (calculatedLeftValue == invalidCalculation)
                    return null;
                // Up to five decimals with trailing zeros dropped: 10/4 gives '2.5' and 1/3 gives
                // '0.33333'.
                string formattedCalculation = calculatedLeftValue.ToString("0.#####");
                // Division by zero in XPath yields an infinity; its text is swapped for the ∞
                // sign, which createQuestionMarkCube later shows as one cube named infinity_x.
                if (formattedCalculation.EndsWith("Infinity")) {
                    return "?" + leftSide + "=" + formattedCalculation.Replace("Infinity", "∞");
                } else {
                    return "?" + leftSide + "=" + formattedCalculation;
                }
            }
            leftSide = _word.Substring(0, equalSymbolInd);
            rightSide = _word.Substring(equalSymbolInd + 1, _word.Length - (equalSymbolInd + 1));
            double calculatedLeftSide = Evaluate(leftSide);
            double calculatedRightSide = Evaluate(rightSide);
            if (calculatedLeftSide == invalidCalculation || calculatedRightSide == invalidCalculation)
                return null;
            // Both sides are compared as doubles with ==, with no tolerance.
            if (calculatedLeftSide == calculatedRightSide)
                return "rightCalculation";
            else {
                return "wrongCalculation";
            }
        } else {
            // A string without '=' is evaluated only if it holds +, / or *, or a '-' past the
            // first character. So '-5' is returned unchanged as a plain number, while '7-2' gives
            // '?7-2=5'.
            if (_word.IndexOf("+") != -1 || _word.IndexOf("-") >= 1 || _word.IndexOf("/") != -1 || _word.IndexOf("*") != -1) {
                double calculationValue = Evaluate(_word);
                if (calculationValue == invalidCalculation)
                    return null;
                string formattedCalculation = calculationValue.ToString("0.#####");
                if (formattedCalculation.EndsWith("Infinity")) {
                    return "?" + _word + "=" + formattedCalculation.Replace("Infinity", "∞");
                } else {
                    return "?" + _word + "=" + formattedCalculation;
                }
            } else {
                return _word;
            }
        }
    }

    /// <summary>
    /// Maps a neighbour name to its index in goMathSymbols: -1 for a null name (end of chain) and
    /// -2 for a name not found in the array. Names must match exactly, and the lowest index wins
    /// among duplicates.
    /// </summary>
    int getSymbolIndWithName(string objName) {
        if (objName == null)
            return -1;
        for (int i = 0; i < goMathSymbols.Length; ++i) {
            if (goMathSymbols[i].name == objName) {
                return i;
            }
        }
        return -2; // other scene
    }

    /// <summary>
    /// Evaluates arithmetic through XPath on a one-element dummy document. Spaces are put around +,
    /// - and *, / becomes div and % becomes mod, and the text is wrapped in number(). For example,
    /// '6/4+1' becomes 'number(6 div 4 + 1)' and gives 2.5. Any exception from the XPath call is
    /// logged and turned into invalidCalculation.
    /// </summary>
    public static double Evaluate(string expression) {
        var document = new XPathDocument(new StringReader("<r/>"));
        var navigator = document.CreateNavigator();
        string infix = expression;
        infix = new Regex(@"([\+\-\*])").Replace(infix, " ${1} ");
        infix = infix.Replace("/", " div ").Replace("%", " mod ");

        double result;
        try {
            result = (double)navigator.Evaluate("number(" + infix + ")");
        } catch (Exception ex) {
            Debug.Log(ex.Message);
            return invalidCalculation;
        }
        return result;
    }

    /// <summary>
    /// Paints _firstSymbol, and every symbol reached by following right-neighbour names, with one
    /// material, stopping at a null name. Neighbours in goMathSymbols are marked used. A name
    /// outside the array is looked up with GameObject.Find, and the walk continues from that
    /// object.
    /// </summary>
    void setCalculationTexture(GameObject _firstSymbol, int materialID) {
        Transform texture = _firstSymbol.transform.Find("letterTexture_2(Clone)");
        texture.gameObject.GetComponent<MeshRenderer>().material = symbolMaterials[materialID];
        string rightObjectName = _firstSymbol.GetComponent<AdjacentLetterControl>().getRightLetterName;
        int rightObjectInd = getSymbolIndWithName(rightObjectName);
        while (rightObjectInd != -1) {
            if (rightObjectInd == -2) {
                // other scene so find name of object
                GameObject rightObject = GameObject.Find(rightObjectName);
                texture = rightObject.transform.Find("letterTexture_2(Clone)");
                texture.gameObject.GetComponent<MeshRenderer>().material = symbolMaterials[materialID];
                rightObjectName = rightObject.GetComponent<AdjacentLetterControl>().getRightLetterName;
                rightObjectInd = getSymbolIndWithName(rightObjectName);
            } else {
                texture = goMathSymbols[rightObjectInd].transform.Find("letterTexture_2(Clone)");
                texture.gameObject.GetComponent<MeshRenderer>().material = symbolMaterials[materialID];
                this.isMathSymbolUsed[rightObjectInd] = true;
                rightObjectName = goMathSymbols[rightObjectInd].GetComponent<AdjacentLetterControl>().getRightLetterName;
                rightObjectInd = getSymbolIndWithName(rightObjectName);
            }
        }
    }

    /// <summary>
    /// Returns the character a symbol adds to a chain and, as a side effect, sets its material.
    /// Plus, Minus, Divide, Multiple, Equal and Question get material 2. Point gets material 0, as
    /// does any other name, which adds the first character of its stripped name.
    /// </summary>
    string symbolName2String(GameObject symbolObject) {
        string symbolName = symbolObject.name;
        if (symbolName.Length >= 2)
            symbolName = symbolName.Substring(0, symbolName.Length - 2);

        string concatString;
        if (symbolName == "Plus") {
            concatString = "+";
            symbolObject.transform.Find("letterTexture_2(Clone)").gameObject.GetComponent<MeshRenderer>().material = symbolMaterials[2];
        } else if (symbolName == "Minus") {
            concatString = "-";
            symbolObject.transform.Find("letterTexture_2(Clone)").gameObject.GetComponent<MeshRenderer>().material = symbolMaterials[2];
        } else if (symbolName == "Divide") {
            concatString = "/";
            symbolObject.transform.Find("letterTexture_2(Clone)").gameObject.GetComponent<MeshRenderer>().material = symbolMaterials[2];
        } else if (symbolName == "Multiple") {
            concatString = "*";
            symbolObject.transform.Find("letterTexture_2(Clone)").gameObject.GetComponent<MeshRenderer>().material = symbolMaterials[2];
        } else if (symbolName == "Equal") {
            concatString = "=";
            symbolObject.transform.Find("letterTexture_2(Clone)").gameObject.GetComponent<MeshRenderer>().material = symbolMaterials[2];
        } else if (symbolName == "Point") {
            concatString = ".";
            symbolObject.transform.Find("letterTexture_2(Clone)").gameObject.GetComponent<MeshRenderer>().material = symbolMaterials[0];
        } else if (symbolName == "Question") {
            concatString = "?";
            symbolObject.transform.Find("letterTexture_2(Clone)").gameObject.GetComponent<MeshRenderer>().material = symbolMaterials[2];
        } else {
            concatString = symbolName[0].ToString();
            symbolObject.transform.Find("letterTexture_2(Clone)").gameObject.GetComponent<MeshRenderer>().material = symbolMaterials[0];
        }
        return concatString;
    }

    /// <summary>
    /// Builds the chain string starting at goMathSymbols[_firstSymbolInd], hands it to
    /// checkCalculationWord and acts on the result, writing slot _wordInd of
    /// strDetectedCalculations.
    /// </summary>
    void findCalculationWord(int _firstSymbolInd, int _wordInd) {
        string calculationWordString;
        int indInSameScene = 0;
        // Indices of the chain's symbols in order; unused entries keep -6666, and the loops over
        // this array stop at the first negative entry.
        int[] symbolIDs = new int[20];
        for (int i = 0; i < 20; i++) {
            symbolIDs[i] = -6666;
        }
        symbolIDs[indInSameScene] = _firstSymbolInd;
        GameObject currentObject = goMathSymbols[symbolIDs[0]];
        string firstSymbolName = currentObject.name;
        if (firstSymbolName.Length >= 2)
            firstSymbolName = firstSymbolName.Substring(0, firstSymbolName.Length - 2);
        // Maps Minus and Point to their signs and any other name to its first character;
        // isFirstSymbol has already excluded the other operator names.
        if (firstSymbolName == "Minus")
            calculationWordString = "-";
        else if (firstSymbolName == "Point")
            calculationWordString = ".";
        else
            calculationWordString = firstSymbolName[0].ToString();
        // Called only to set the first symbol's material; its returned character is not used.
        symbolName2String(currentObject);
        string rightObjectName = currentObject.GetComponent<AdjacentLetterControl>().getRightLetterName;
        int rightObjectInd = getSymbolIndWithName(rightObjectName);
        // A '$' is appended wherever the next neighbour is not in goMathSymbols; that neighbour is
        // not read, since the loop below continues only on indices of 0 or more.
        if (rightObjectInd == -2)
            calculationWordString += "$";
        // Follows right-neighbour names until a null name (-1) or a name outside the array (-2),
        // marking each symbol used so the outer scan skips it.
        while (rightObjectInd >= 0) {
            indInSameScene += 1;
            currentObject = goMathSymbols[rightObjectInd];
            calculationWordString = calculationWordString + symbolName2String(currentObject);
            symbolIDs[indInSameScene] = rightObjectInd;
            this.isMathSymbolUsed[rightObjectInd] = true;
            rightObjectName = currentObject.GetComponent<AdjacentLetterControl>().getRightLetterName;
            rightObjectInd = getSymbolIndWithName(rightObjectName);
            if (rightObjectInd == -2)
                calculationWordString += "$";
        }
        // A chain reading '3+4=7' returns 'rightCalculation', '3+4=6' returns 'wrongCalculation',
        // and '3+4=' returns '?3+4=7'.
        string checkedCalculation = checkCalculationWord(calculationWordString);

        /* LAST LETTER */
        if (checkedCalculation != null) {
            // Index of the chain's first Equal symbol, or -1 when there is none; the right/wrong
            // flags and effects below are attached to it.
            int equalObjectInd = getEqualObjectInd(symbolIDs);
            if (checkedCalculation == "wrongCalculation") {
                // A wrong equation frees its slot, so a later chain can take it in the same pass;
                // the Equal symbol gets the wrong flag and an alarm light.
                this.strDetectedCalculations[_wordInd] = null;
                if (equalObjectInd < 0)
                    return;
                goMathSymbols[equalObjectInd].GetComponent<AdjacentLetterControl>().wrongCalculationState = true;
                createAlarmLight(goMathSymbols[equalObjectInd], calculationWordString);
            }
            else if (checkedCalculation == "rightCalculation") {
                // A right equation keeps its slot, tags the first symbol with the string and gives
                // it a read icon; the Equal symbol, when found, gets the right flag and the
                // celebration prefabs.
                this.strDetectedCalculations[_wordInd] = calculationWordString;
                goMathSymbols[symbolIDs[0]].GetComponent<AdjacentLetterControl>().inCalculationString = calculationWordString;
                createReadCalculationIcon(goMathSymbols[symbolIDs[0]], _wordInd, calculationWordString);
                if (equalObjectInd < 0)
                    return;
                goMathSymbols[equalObjectInd].GetComponent<AdjacentLetterControl>().rightCalculationState = true;
                createRightCalculationPrefabs(symbolIDs);
            } else {
                /* calculation with '?' */
                /* write calcualted value of calculation string */
                /* remove ? mark */
                this.strDetectedCalculations[_wordInd] = checkedCalculation;
                // The slot keeps the string with its '?'. A '?' result is stripped of that mark,
                // stored on the chain's last symbol (the entry before the first -6666 in
                // symbolIDs), and given result cubes.
                if (checkedCalculation[0] == '?') {
                    checkedCalculation = checkedCalculation.Substring(1, checkedCalculation.Length - 1);
                    /* question symbol */
                    int questionInd;
                    // Counts filled entries up to the -6666 sentinel; one less is the last
                    // symbol's position.
                    for (questionInd = 0; symbolIDs[questionInd] != -6666; questionInd++) ;
                    questionInd -= 1;
                    goMathSymbols[symbolIDs[questionInd]].GetComponent<AdjacentLetterControl>().inCalculationString = checkedCalculation;
                    createQuestionMarkCube(goMathSymbols[symbolIDs[questionInd]], checkedCalculation);
                }
                // Plain numbers without operator or '=' also reach here, and are stored unchanged
                // on the first symbol with a read icon.
                goMathSymbols[symbolIDs[0]].GetComponent<AdjacentLetterControl>().inCalculationString = checkedCalculation;
                createReadCalculationIcon(goMathSymbols[symbolIDs[0]], _wordInd, checkedCalculation);
                if (equalObjectInd < 0)
                    return;
                // Clears any right/wrong flags on the Equal symbol, since this chain holds a
                // question rather than a full equation.
                goMathSymbols[equalObjectInd].GetComponent<AdjacentLetterControl>().wrongCalculationState = false;
                goMathSymbols[equalObjectInd].GetComponent<AdjacentLetterControl>().rightCalculationState = false;
            }
        } else {
            // Unreadable chains are painted with material 1 and their slot is released.
            setSymbolsTexture(symbolIDs, 1);
            this.strDetectedCalculations[_wordInd] = null;
        }
    }

    /// <summary>
    /// Returns the goMathSymbols index of the first chain entry whose name, minus its last two
    /// characters, is 'Equal'. Returns -1 if the scan reaches the first negative entry without
    /// finding one.
    /// </summary>
    int getEqualObjectInd(int[] _symbolIDs) {
        for (int i = 0; _symbolIDs[i] >= 0; i++) {
            /* find last symbol 'Equal' to eval app */
            if (goMathSymbols[_symbolIDs[i]].name.Length < 2) {
                continue;
            }

            if (goMathSymbols[_symbolIDs[i]].name.Substring(0, goMathSymbols[_symbolIDs[i]].name.Length - 2) == "Equal") {
                return _symbolIDs[i];
            }
        }
        return -1;
    }

    /// <summary>
    /// Gets or creates the alarmLight child under the Equal symbol, reusing it by name on later
    /// calls. The correct value of the left side is written into that child's wrongCalcText
    /// TextMesh, so '2+2=5' shows '2+2 = 4', with at most two decimals.
    /// </summary>
    void createAlarmLight(GameObject _eqObject, string _strCalc) {
        Transform alarm_light = _eqObject.transform.Find("alarmLight");
        GameObject go_alarm_light;
        if (alarm_light == null) {
            string resourceName = "Prefabs/calculationPrefabs/alarmLight";
            go_alarm_light = Instantiate(Resources.Load<GameObject>(resourceName));
            go_alarm_light.transform.parent = _eqObject.transform;
            go_alarm_light.transform.localPosition = new Vector3(0, 0, 0);
            go_alarm_light.transform.localEulerAngles = Vector3.zero;
            go_alarm_light.name = "alarmLight";
        } else {
            go_alarm_light = alarm_light.gameObject;
        }
        // Only wrong equations reach this method, and those always contain '=', so eqlIndex is not
        // -1.
        int eqlIndex = _strCalc.IndexOf("=");
        double resultValue = Evaluate(_strCalc.Substring(0, eqlIndex));
        // If the left side cannot be evaluated, the light still exists but its text is left as it
        // was.
        if (resultValue != invalidCalculation) {
            string calculatedValue = null;
            // An infinite or NaN left side gets a worded message in tr, eng or de, following
            // mainControl's current language; any other language sets the text to null.
            if (resultValue.ToString() == "Infinity") {
                string cl = mainControlObject.GetComponent<mainControl>().getCurrentLanguage;
                if (cl == "tr") {
                    calculatedValue = _strCalc.Substring(0, eqlIndex) + " 'ın sonucu sonsuzdur";
                } else if (cl == "eng") {
                    calculatedValue = _strCalc.Substring(0, eqlIndex) + " is infinity";
                } else if (cl == "de") {
                    calculatedValue = _strCalc.Substring(0, eqlIndex) + " ist unendlich";
                }
            } else if (resultValue.ToString() == "NaN") {
                string cl = mainControlObject.GetComponent<mainControl>().getCurrentLanguage;
                if (cl == "tr") {
                    calculatedValue = _strCalc.Substring(0, eqlIndex) + " tanımsızdır";
                } else if (cl == "eng") {
                    calculatedValue = _strCalc.Substring(0, eqlIndex) + " is undefined";
                } else if (cl == "de") {
                    calculatedValue = _strCalc.Substring(0, eqlIndex) + " ist undefiniert";
                }
            } else {
                calculatedValue = _strCalc.Substring(0, eqlIndex) + " = " + resultValue.ToString("0.##");
            }
            Transform wrongCalcText = go_alarm_light.transform.Find("wrongCalcText");
            wrongCalcText.gameObject.GetComponent<TextMesh>().text = calculatedValue;
        }
    }

    /// <summary>
    /// Sets one material on each chain entry up to the first negative index.
    /// </summary>
    void setSymbolsTexture(int[] _symbolIDs, int materialID) {
        Transform texture;
        for (int i = 0; _symbolIDs[i] >= 0; i++) {
            texture = goMathSymbols[_symbolIDs[i]].transform.Find("letterTexture_2(Clone)");
            texture.gameObject.GetComponent<MeshRenderer>().material = symbolMaterials[materialID];
        }
    }

    /// <summary>
    /// Adds a confetti prefab at the origin of each symbol whose name contains 'Equal', and a stars
    /// prefab 0.2 above each other symbol. Each is added only when no child of that name exists
    /// yet, so repeated detections do not stack effects.
    /// </summary>
    void createRightCalculationPrefabs(int[] _symbolIds) {
        for (int i = 0; _symbolIds[i] >= 0; i++) {
            GameObject symbol = goMathSymbols[_symbolIds[i]];
            Transform effectInstance;
            bool equalCondition = symbol.name.IndexOf("Equal") >= 0;
            if (equalCondition) {
                effectInstance = symbol.transform.Find("confetti");
            } else {
                effectInstance = symbol.transform.Find("stars");
            }
            if (effectInstance == null) {
                string resourceName;
                if (equalCondition) {
                    resourceName = "Prefabs/calculationPrefabs/Confetti";
                } else {
                    resourceName = "Prefabs/calculationPrefabs/Stars";
                }
                GameObject effect = Instantiate(Resources.Load<GameObject>(resourceName));
                effect.transform.parent = symbol.transform;
                if (equalCondition) {
                    effect.transform.localPosition = new Vector3(0, 0, 0);
                    effect.name = "confetti";
                } else {
                    effect.transform.localPosition = new Vector3(0, 0.2f, 0);
                    effect.name = "stars";
                }
                effect.transform.localEulerAngles = Vector3.zero;
            }
        }
    }

    /// <summary>
    /// Gets or creates the readCalculationIcon child at x -1.25 beside the first symbol, and
    /// updates its string and image on every call. Slots 0, 1 and 2 use icon_1 to icon_3, and every
    /// later slot shares icon_4.
    /// </summary>
    void createReadCalculationIcon(GameObject _firstSymbol, int _iconInd, string _strCalc) {
        Transform readIcon = _firstSymbol.transform.Find("readCalculationIcon");
        string resourceName;
        if (_iconInd < 3)
            resourceName = "Textures/icons/icon_" + (_iconInd + 1).ToString();
        else
            resourceName = "Textures/icons/icon_4";

        if (readIcon == null) {
            string resourceName2 = "Prefabs/readCalculationIcon";
            GameObject rCalIcon = Instantiate(Resources.Load<GameObject>(resourceName2));
            rCalIcon.transform.parent = _firstSymbol.transform;
            rCalIcon.transform.localPosition = new Vector3(-1.25f, 0f, 0f);
            rCalIcon.transform.localEulerAngles = Vector3.zero;
            rCalIcon.name = "readCalculationIcon";
            rCalIcon.GetComponent<reaadCalculationScript>().readCalculationString = _strCalc;
            rCalIcon.GetComponent<reaadCalculationScript>().setWordIdImage(resourceName);
        } else {
            readIcon.GetComponent<reaadCalculationScript>().readCalculationString = _strCalc;
            readIcon.GetComponent<reaadCalculationScript>().setWordIdImage(resourceName);
        }
    }

    /// <summary>
    /// Builds result cubes beside the last symbol, one markerSlot prefab per character, spaced
    /// 1.075 apart starting at x 1.075. After an Equal symbol only the text after '=' is shown
    /// ('3+4=7' gives '7'); otherwise the '=' is kept ('=7'). The group is built only when no
    /// questionMarkCubeObject child exists; an existing group is kept as it is.
    /// </summary>
    void createQuestionMarkCube(GameObject _lastSymbol, string _strCalc) {
        string resourceName = "Prefabs/markerSlot";
        string questionResult;
        int eqlIndex = _strCalc.IndexOf('=');
        if (_lastSymbol.name.Contains("Equal"))
            questionResult = _strCalc.Substring(eqlIndex + 1, _strCalc.Length - (eqlIndex + 1));
        else
            questionResult = _strCalc.Substring(eqlIndex, _strCalc.Length - eqlIndex);
        Transform questionCubeObject = _lastSymbol.transform.Find("questionMarkCubeObject");
        if (questionCubeObject == null) {
            GameObject questionMarkCubeObject = new GameObject();
            questionMarkCubeObject.transform.parent = _lastSymbol.transform;
            questionMarkCubeObject.transform.localPosition = Vector3.zero;
            questionMarkCubeObject.transform.localEulerAngles = Vector3.zero;
            questionMarkCubeObject.transform.localScale = Vector3.one;
            questionMarkCubeObject.name = "questionMarkCubeObject";
            GameObject[] cubeArray = new GameObject[questionResult.Length];
            for (int i = 0; i < questionResult.Length; i++) {
                cubeArray[i] = Instantiate(Resources.Load<GameObject>(resourceName));
                cubeArray[i].transform.parent = questionMarkCubeObject.transform;
                cubeArray[i].transform.localPosition = new Vector3(1.075f * (i + 1), 0f, 0f);
                cubeArray[i].transform.localEulerAngles = Vector3.zero;
                cubeArray[i].transform.localScale = new Vector3(1.084787f, 0.01522417f, 1.084787f);
                cubeArray[i].GetComponent<setMarkerSlotText>().resultText = questionResult.Substring(i, 1);
                cubeArray[i].GetComponent<setMarkerSlotText>().setMarkerText(true);

                // Each cube is named after its character: '=', '.', '-', '∞' and the letters of
                // 'NaN' get word names, and any other character gives a name such as '7_x'.
                if (questionResult.Substring(i, 1) == "=") {
                    cubeArray[i].name = "equal_x";
                } else if (questionResult.Substring(i, 1) == ".") {
                    cubeArray[i].name = "point_x";
                } else if (questionResult.Substring(i, 1) == "-") {
                    cubeArray[i].name = "minus_x";
                } else if (questionResult.Substring(i, 1) == "∞") {
                    cubeArray[i].name = "infinity_x";
                } else if (questionResult.Substring(i, 1) == "N" || questionResult.Substring(i, 1) == "a") {
                    cubeArray[i].name = "nan_x";
                } else {
                    cubeArray[i].name = questionResult.Substring(i, 1) + "_x";
                }

            }
            // The group carries its own reaadCalculationScript holding the full string without the
            // leading '?'.
            questionMarkCubeObject.AddComponent<reaadCalculationScript>();
            questionMarkCubeObject.GetComponent<reaadCalculationScript>().readCalculationString = _strCalc;
        }
    }
}
