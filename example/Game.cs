/*
 * The start: the host's part of the game, in place of Unity and its scenes. It registers the
 * loading scene and the main scene, loads the loading scene (whose script loads the main one),
 * and then plays the commands a user gives, one a line. It prints each clip as it starts and each
 * change of the caption. See README.md for the commands.
 */
using System;
using System.Globalization;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Builds the game's scenes in code and turns text commands into frames, card moves, touches,
/// button presses and dumps of the scene tree. Start must run before Run, because it sets the
/// static output writer that every method prints through. It also resets the remembered caption,
/// which step and click compare against the caption-tagged Text so that only changes are printed.
/// find resolves the card and button names that the commands give, and createCard names each card
/// so that CardTracker and the word scripts can find its corners and letter.
/// </summary>
public static class Game
{
    /// <summary>
    /// The distance between two neighbouring cells of the table's grid.
    /// </summary>
    public const float Cell = 1.075f;
    /// <summary>
    /// Each character becomes a pair of letter cards through createCard; for example, 'A' gives A_1
    /// and A_2.
    /// </summary>
    const string Letters = "ABCÇDEFGĞHIİJKLMNOÖPQRSŞTUÜVWXYZÄß";
    /// <summary>
    /// Symbol cards are tagged "mathSymbol" like the digits, so WordControl, which collects only
    /// "letter" cards, never reads them as words.
    /// </summary>
    static readonly string[] Symbols = { "Plus", "Minus", "Multiple", "Divide", "Equal", "Point", "Question" };

    static TextWriter output;
    /// <summary>
    /// Holds the last caption printed; checkCaption prints a line only when the caption's Text
    /// differs from it.
    /// </summary>
    static string caption = string.Empty;
    /// <summary>
    /// Guards the registration so that a second Start neither registers the scenes again nor adds a
    /// second Played handler, which would print every clip twice; the handler reads the static
    /// output, so it writes to whichever writer the latest Start gave.
    /// </summary>
    static bool registered;

    public static int Main(string[] args)
    {
        // A first argument names a command file; otherwise commands come from standard input, one
        // per line, until it ends.
        TextReader input = args.Length > 0 ? new StreamReader(args[0]) : Console.In;
        Start(Console.Out);
        string line;
        while ((line = input.ReadLine()) != null)
        {
            Run(line);
        }
        return 0;
    }

    /// <summary>
    /// Loads the loading scene and runs frames until the main scene has started.
    /// </summary>
    public static void Start(TextWriter _output)
    {
        output = _output;
        if (!registered)
        {
            Host.RegisterScene("loadingScene", buildLoadingScene);
            Host.RegisterScene("mainScene", buildMainScene);
            Host.Played += (source, clip) => output.WriteLine("play " + clip.name);
            registered = true;
        }
        caption = string.Empty;
        SceneManager.LoadScene("loadingScene");
        // The first frame runs the loading scene's script, and the loop keeps stepping until the
        // main scene is active; one more step then gives the main scene a frame of its own.
        step();
        while (SceneManager.GetActiveScene().name != "mainScene")
        {
            step();
        }
        step();
    }

    /// <summary>
    /// Runs one command: show, hide, wait, touch, click or tree.
    /// </summary>
    public static void Run(string line)
    {
        // Only the first space splits the line, so "show A_1 2 3" gives the command "show" and the
        // rest "A_1 2 3".
        string[] words = line.Trim().Split(' ', 2);
        string rest = words.Length > 1 ? words[1] : string.Empty;
        switch (words[0])
        {
            case "":
                break;
            case "show":
                string[] cell = rest.Split(' ');
                GameObject card = find(cell[0]);
                if (card != null)
                {
                    // Grid column and row become world units, with rows running toward negative z;
                    // "show A_1 2 3" puts the card at x = 2.15 and z = -3.225. The invariant
                    // culture makes "2.5" parse the same under any locale.
                    card.GetComponent<CardTracker>().show(new Vector3(float.Parse(cell[1], CultureInfo.InvariantCulture) * Cell, 0f,
                        -float.Parse(cell[2], CultureInfo.InvariantCulture) * Cell));
                }
                break;
            case "hide":
                GameObject hidden = find(rest);
                if (hidden != null)
                {
                    hidden.GetComponent<CardTracker>().hide();
                }
                break;
            case "wait":
                // Seconds become frames of 0.02 s each, so "wait 0.5" steps 25 frames.
                int frames = (int)Math.Round(double.Parse(rest, CultureInfo.InvariantCulture) / 0.02);
                for (int i = 0; i < frames; i++)
                {
                    step();
                }
                break;
            case "touch":
                GameObject touched = find(rest);
                if (touched != null)
                {
                    // Projects the object's world position through the main camera to a screen
                    // point, touches there, and runs one frame so the touch is handled.
                    Vector3 screenPoint = Camera.main.WorldToScreenPoint(touched.transform.position);
                    Host.Touch(new Vector2(screenPoint.x, screenPoint.y));
                    step();
                }
                break;
            case "click":
                click(rest);
                // Button handlers can change the caption without a frame passing, so it is checked
                // right after the click.
                checkCaption();
                break;
            case "tree":
                if (rest == string.Empty)
                {
                    foreach (GameObject root in SceneManager.GetActiveScene().GetRootGameObjects())
                    {
                        printTree(root.transform, 0);
                    }
                }
                else if (find(rest) is GameObject found)
                {
                    printTree(found.transform, 0);
                }
                break;
            default:
                output.WriteLine("unknown command: " + line);
                break;
        }
    }

    /// <summary>
    /// The screen buttons, as the main scene wires them.
    /// </summary>
    static void click(string button)
    {
        string[] words = button.Split(' ', 2);
        // Every button needs the MainControl-tagged object; "word", "translationLanguage" and
        // "translate" also need a second word.
        GameObject mainControlObject = GameObject.FindGameObjectWithTag("MainControl");
        mainControl control = mainControlObject.GetComponent<mainControl>();
        switch (words[0])
        {
            case "language":
                // The language script switches first, and only then does mainControl read the new
                // language.
                GameObject.FindGameObjectWithTag("currentLanguage").GetComponent<languageControlScript>().changeLanguageButtonEvent();
                control.setLanguage();
                break;
            case "ask":
                control.askQuestionButtonEvent();
                break;
            case "questionImage":
                control.questionImageButtonEvent();
                break;
            case "closeQuestion":
                control.closeQuestionScreenButtonEvent();
                break;
            case "word":
                GameObject screen = mainControlObject.GetComponent<WordSimilarityControl>().selectWordScreenObject;
                // "click word 2" passes the Text of the child word2 of the word choice screen.
                control.selectWordButtonEvent(screen.transform.Find("word" + words[1]).GetComponent<Text>());
                break;
            case "closeWords":
                control.closeSelectWordScreen();
                break;
            case "translationLanguage":
                // find returns null and prints "no object" when the name is not in the scene.
                control.changeTranslationLanguageButtonEvent(find(words[1]));
                break;
            case "translate":
                control.translationButtonsEvent(find(words[1]));
                break;
            default:
                output.WriteLine("unknown button: " + button);
                break;
        }
    }

    static void step()
    {
        // Each frame is followed by a caption check, so every caption change shows up in the
        // output on the frame it happened.
        Host.Step();
        checkCaption();
    }

    static void checkCaption()
    {
        GameObject captionObject = GameObject.FindGameObjectWithTag("audio2TextObjectTag");
        if (captionObject == null)
        {
            return;
        }
        // A null text counts as empty, so it compares equal to the starting caption and prints
        // nothing.
        string text = captionObject.GetComponent<Text>().text ?? string.Empty;
        if (text != caption)
        {
            caption = text;
            output.WriteLine("caption: " + text);
        }
    }

    /// <summary>
    /// Finds an object of the scene, active or not, by its name or by a path of names joined by
    /// '/'; the first name may be anywhere in the scene.
    /// </summary>
    public static GameObject find(string path)
    {
        // For "A_1/corner2", A_1 is searched depth-first under each root in turn, and corner2 must
        // be a direct child of it. Only the first match within each root is tried; if the rest of
        // the path fails under it, the search moves on to the next root.
        string[] names = path.Split('/');
        foreach (GameObject root in SceneManager.GetActiveScene().GetRootGameObjects())
        {
            Transform first = findInTree(root.transform, names[0]);
            for (int i = 1; first != null && i < names.Length; i++)
            {
                first = first.Find(names[i]);
            }
            if (first != null)
            {
                return first.gameObject;
            }
        }
        output.WriteLine("no object: " + path);
        return null;
    }

    /// <summary>
    /// Pre-order, depth-first search: the node itself is checked first, then each child's subtree
    /// in child order.
    /// </summary>
    static Transform findInTree(Transform tr, string name)
    {
        if (tr.name == name)
        {
            return tr;
        }
        for (int i = 0; i < tr.childCount; i++)
        {
            Transform found = findInTree(tr.GetChild(i), name);
            if (found != null)
            {
                return found;
            }
        }
        return null;
    }

    /// <summary>
    /// Prints one line per object, indented two spaces per level, followed by its tag,
    /// "(inactive)", its text, sprite and material where present; inactive objects and their
    /// children are still printed.
    /// </summary>
    static void printTree(Transform tr, int depth)
    {
        GameObject go = tr.gameObject;
        string line = new string(' ', depth * 2) + go.name;
        if (go.tag != "Untagged")
        {
            line += " #" + go.tag;
        }
        if (!go.activeSelf)
        {
            line += " (inactive)";
        }
        if (go.GetComponent<Text>() != null)
        {
            line += " text=\"" + go.GetComponent<Text>().text + "\"";
        }
        if (go.GetComponent<TextMesh>() != null)
        {
            line += " text=\"" + go.GetComponent<TextMesh>().text + "\"";
        }
        if (go.GetComponent<Image>() != null && go.GetComponent<Image>().sprite != null)
        {
            line += " sprite=" + go.GetComponent<Image>().sprite.name;
        }
        if (go.GetComponent<MeshRenderer>() != null && go.GetComponent<MeshRenderer>().material != null)
        {
            line += " material=" + go.GetComponent<MeshRenderer>().material.name;
        }
        output.WriteLine(line);
        for (int i = 0; i < tr.childCount; i++)
        {
            printTree(tr.GetChild(i), depth + 1);
        }
    }

    static void buildLoadingScene()
    {
        output.WriteLine("scene loadingScene");
        new GameObject("loading").AddComponent<loadingSceneScript>();
    }

    static void buildMainScene()
    {
        output.WriteLine("scene mainScene");
        // The cards come first, so that NumberControl and WordControl find them in their Awake.
        foreach (char letter in Letters)
        {
            createCard(letter.ToString(), "letter");
        }
        for (int digit = 0; digit < 10; digit++)
        {
            createCard(digit.ToString(), "mathSymbol");
        }
        foreach (string symbol in Symbols)
        {
            createCard(symbol, "mathSymbol");
        }

        // The canvas holds the UI objects, with a portrait reference resolution of 1080 by 1920.
        GameObject canvas = new GameObject("Canvas");
        canvas.AddComponent<CanvasScaler>().referenceResolution = new Vector2(1080, 1920);

        // The tag is what checkCaption looks up each frame.
        GameObject captionObject = child(canvas, "caption", "audio2TextObjectTag");
        captionObject.AddComponent<Text>().text = string.Empty;

        GameObject languageButton = child(canvas, "languageButton", "currentLanguage");
        languageButton.AddComponent<Image>().sprite = Resources.Load<Sprite>("Textures/flags/trFlag");
        languageButton.AddComponent<AudioSource>().clip = Resources.Load<AudioClip>("Sounds/guiSounds/guiSound_2");
        languageButton.AddComponent<languageControlScript>();

        child(canvas, "guideControl", "guideControlObject").AddComponent<guideSceneScript>();
        // The three guide texts start inactive through guideText.
        GameObject guide = child(canvas, "guideScreen", null);
        guideScreenControl guideControl = guide.AddComponent<guideScreenControl>();
        guideControl.trTextObject = guideText(guide, "trGuide", "Kartları kameranın önüne koy.");
        guideControl.engTextObject = guideText(guide, "engGuide", "Put the cards in front of the camera.");
        guideControl.deTextObject = guideText(guide, "deGuide", "Leg die Karten vor die Kamera.");

        GameObject nationPanel = child(canvas, "nationInfoPanel", null);
        nationPanel.AddComponent<RectTransform>().sizeDelta = new Vector2(1080, 200);
        GameObject nationText = child(child(nationPanel, "nationInfoMask", null), "nationInfoText", "nationInfoText");
        nationText.AddComponent<RectTransform>();
        nationText.AddComponent<Text>().text = string.Empty;
        nationText.AddComponent<nationInfoTextScript>();

        GameObject questionScreen = child(canvas, "questionScreen", null);
        questionScreen.AddComponent<questionLetterBoxesControl>();
        questionScreen.AddComponent<Image>();
        // The question screen starts hidden; while it is active, WordControl.Update reads no
        // words.
        questionScreen.SetActive(false);

        GameObject selectWordScreen = child(canvas, "selectWordScreen", null);
        // word1 to word3 are the only children of this screen, so WordSimilarityControl fills
        // exactly three candidates, and "click word n" uses these names.
        for (int i = 1; i <= 3; i++)
        {
            child(selectWordScreen, "word" + i, null).AddComponent<Text>();
        }
        selectWordScreen.SetActive(false);

        GameObject mainControlObject = child(canvas, "MainControl", "MainControl");
        mainControlObject.AddComponent<AudioSource>();
        mainControlObject.AddComponent<NumberControl>().symbolMaterials = new Material[] { new Material("symbol"), new Material("invalidRow"), new Material("operator") };
        mainControlObject.AddComponent<mainControl>();
        mainControlObject.AddComponent<WordControl>().questionScreenObject = questionScreen;
        mainControlObject.AddComponent<WordSimilarityControl>().selectWordScreenObject = selectWordScreen;

        // The intro object sits where "show" would put grid column -2, row -2: x = -2.15 and z =
        // 2.15.
        GameObject intro = new GameObject("intro");
        intro.tag = "introSoundTag";
        intro.AddComponent<BoxCollider>();
        intro.transform.position = new Vector3(-2 * Cell, 0f, 2 * Cell);

        GameObject cameraObject = new GameObject("Main Camera");
        cameraObject.tag = "MainCamera";
        // The camera stands 10 units up, over grid column 4, row 3, with an orthographic size of
        // 8.
        cameraObject.transform.position = new Vector3(4 * Cell, 10f, -3 * Cell);
        cameraObject.AddComponent<Camera>().orthographicSize = 8f;
    }

    /// <summary>
    /// A card named with the two-character suffix that the scripts strip, with its four corner
    /// sensors; two of each.
    /// </summary>
    static void createCard(string type, string tag)
    {
        // Each type gets two copies, named type_1 and type_2.
        for (int n = 1; n <= 2; n++)
        {
            GameObject card = new GameObject(type + "_" + n);
            card.tag = tag;
            CornerCollisionControl[] corners = new CornerCollisionControl[4];
            for (int i = 0; i < 4; i++)
            {
                // Corner names must start with "corner" for CardTracker.setColliders to switch
                // them; each corner is a trigger box 0.1 units on a side.
                GameObject corner = child(card, "corner" + (i + 1), null);
                BoxCollider cornerCollider = corner.AddComponent<BoxCollider>();
                cornerCollider.size = new Vector3(0.1f, 0.1f, 0.1f);
                cornerCollider.isTrigger = true;
                corners[i] = corner.AddComponent<CornerCollisionControl>();
            }
            AdjacentLetterControl adjacent = card.AddComponent<AdjacentLetterControl>();
            // corner1 to corner4 go to ct_corner1 to ct_corner4 in that order.
            adjacent.ct_corner1 = corners[0];
            adjacent.ct_corner2 = corners[1];
            adjacent.ct_corner3 = corners[2];
            adjacent.ct_corner4 = corners[3];
            // CardTracker goes on last; its Start disables the card's colliders, so every card
            // begins out of view.
            card.AddComponent<CardTracker>();
        }
    }

    static GameObject child(GameObject parent, string name, string tag)
    {
        GameObject go = new GameObject(name);
        if (tag != null)
        {
            go.tag = tag;
        }
        // Parenting is what places the object in the tree that find and printTree walk.
        go.transform.SetParent(parent.transform);
        return go;
    }

    static GameObject guideText(GameObject guide, string name, string text)
    {
        GameObject go = child(guide, name, null);
        go.AddComponent<Text>().text = text;
        // Guide texts start inactive.
        go.SetActive(false);
        return go;
    }
}
