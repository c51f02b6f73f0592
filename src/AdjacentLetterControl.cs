/*
 * Each tracked card uses four corner sensors to find which card sits on each of its sides, and
 * uses that to choose between its single-letter picture and its word picture. Start creates the
 * picture objects, places the corners, adds the box collider and applies the starting language.
 * Update waits for the "MainControl" object, follows its language changes, reloads the picture
 * after the card comes back, then recomputes all four neighbours before using them. Other scripts
 * read the neighbour names and set the word and calculation state through the properties.
 */
using UnityEngine;
using UnityEngine.UI;

public class AdjacentLetterControl : MonoBehaviour
{
    /// <summary>
    /// Start places corner1 at (-d, +d), corner2 at (-d, -d), corner3 at (+d, -d) and corner4 at
    /// (+d, +d) in x and z. So 1 and 2 form the left edge, 3 and 4 the right, 1 and 4 the top, and
    /// 2 and 3 the bottom.
    /// </summary>
    public CornerCollisionControl ct_corner1;
    public CornerCollisionControl ct_corner2;
    public CornerCollisionControl ct_corner3;
    public CornerCollisionControl ct_corner4;
    /// <summary>
    /// Found by tag in Update the first time it is needed; until then Update returns early and no
    /// neighbour checks run.
    /// </summary>
    GameObject mainControlObject;

    /// <summary>
    /// True only when changeLetterTexture found a word picture for the current texture ID; while
    /// false, setLetterTexture keeps the letter picture visible even next to other cards.
    /// </summary>
    private bool isValidLetter;
    private bool isSingleLetter;


    private string leftLetterName;
    private string rightLetterName;
    private string upLetterName;
    private string downLetterName;

    private bool isWrongCalculation;
    private bool isRightCalculation;
    private string verticalWord;
    private string horizontalWord;
    private string calculationString;
    private bool isVerticalAnimated;
    private bool isHorizontalAnimated;

    /// <summary>
    /// Corner offset on x and z, which puts the corners just beyond the 0.375 half-width of the
    /// 0.75 box collider.
    /// </summary>
    private float colliderDist = 0.54f;

    private GameObject textureObject;
    private GameObject textureObject_2;
    private BoxCollider bCollider;

    /// <summary>
    /// Limits setLetterTexture to one pass per second.
    /// </summary>
    private float textureSetTimer;

    private string currentLanguage;
    /// <summary>
    /// Set while the collider is disabled, so the picture is reloaded once the card is back.
    /// </summary>
    private bool resetLetterTexture;

    /// <summary>
    /// Alarm objects under this card read this flag and stay alive while it is true.
    /// </summary>
    public bool wrongCalculationState
    {
        get { return isWrongCalculation; }
        set { isWrongCalculation = value; }
    }

    public bool rightCalculationState
    {
        get { return isRightCalculation; }
        set { isRightCalculation = value; }
    }

    /// <summary>
    /// animationObjectControl.destroyObject clears this and the matching word on the word's first
    /// letter card.
    /// </summary>
    public bool verticalAnimated
    {
        get { return isVerticalAnimated; }
        set { isVerticalAnimated = value; }
    }

    public bool horizontalAnimated
    {
        get { return isHorizontalAnimated; }
        set { isHorizontalAnimated = value; }
    }

    public string inCalculationString
    {
        get { return calculationString; }
        set { calculationString = value; }
    }

    /// <summary>
    /// Word animation objects under this card compare their own name with this word and remove
    /// themselves when it stops matching.
    /// </summary>
    public string inWordVertical
    {
        get { return verticalWord; }
        set { verticalWord = value; }
    }

    public string inWordHorizontal
    {
        get { return horizontalWord; }
        set { horizontalWord = value; }
    }

    /// <summary>
    /// Null when the side is empty or when that edge's two corners report different cards.
    /// </summary>
    public string getLeftLetterName
    {
        get { return leftLetterName; }
    }

    public string getRightLetterName
    {
        get { return rightLetterName; }
    }

    public string getDownLetterName
    {
        get { return downLetterName; }
    }

    public string getUpLetterName
    {
        get { return upLetterName; }
    }

    /// <summary>
    /// For letters, true when all four sides are empty; for math symbols, only left and right
    /// count.
    /// </summary>
    public bool isSingle
    {
        get { return isSingleLetter; }
    }

    /// <summary>
    /// Added in Awake so they already exist when Start and changeLetterTexture call
    /// letterTextureControl.
    /// </summary>
    void Awake()
    {
        gameObject.AddComponent<setGuiding>();
        gameObject.AddComponent<letterTextureControl>();
    }

    void Start()
    {
        string resPath;
        // Letters get the letter picture, raised 0.015 above the card, and the word picture at the
        // card origin; math symbols get only the word picture, and other tags get neither.
        if (gameObject.tag == "letter")
        {
            resPath = "Prefabs/letterTexture";
            textureObject = Instantiate(Resources.Load<GameObject>(resPath));
            textureObject.transform.SetParent(this.transform);
            textureObject.transform.localPosition = new Vector3(0.0f, 0.015f, 0.0f);

            resPath = "Prefabs/letterTexture_2";
            textureObject_2 = Instantiate(Resources.Load<GameObject>(resPath));
            textureObject_2.transform.parent = this.transform;
            textureObject_2.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
        }
        else if (gameObject.tag == "mathSymbol")
        {
            resPath = "Prefabs/letterTexture_2";
            textureObject_2 = Instantiate(Resources.Load<GameObject>(resPath));
            textureObject_2.transform.parent = this.transform;
            textureObject_2.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
        }

        // Update treats this collider being disabled as the card being absent.
        bCollider = gameObject.AddComponent<BoxCollider>();
        bCollider.size = new Vector3(0.75f, 0.1f, 0.75f);

        ct_corner1.gameObject.transform.localPosition = new Vector3(-colliderDist, 0.00f, colliderDist);
        ct_corner2.gameObject.transform.localPosition = new Vector3(-colliderDist, 0.00f, -colliderDist);
        ct_corner3.gameObject.transform.localPosition = new Vector3(colliderDist, 0.00f, -colliderDist);
        ct_corner4.gameObject.transform.localPosition = new Vector3(colliderDist, 0.00f, colliderDist);

        isValidLetter = false;

        // The language is passed explicitly because mainControlObject is still null here, and
        // changeLanguage with no argument would read from it.
        currentLanguage = "tr";
        changeLanguage(this.currentLanguage);
    }

    void Update()
    {
        // While the collider is disabled, the timer is pushed to 6666. Once the card is back, the
        // first setLetterTexture call then runs at once instead of waiting a second.
        if (!this.gameObject.GetComponent<BoxCollider>().enabled)
        {
            textureSetTimer = 6666.0f;
            if (textureObject != null)
            {
                textureObject.SetActive(false);
            }
            resetLetterTexture = true;
            return;
        }

        // Because of the else-if, the frame on which the object is first found skips the language
        // comparison.
        if (mainControlObject == null)
        {
            mainControlObject = GameObject.FindGameObjectWithTag("MainControl");
            if (mainControlObject == null)
            {
                return;
            }
        }else if (currentLanguage != mainControlObject.GetComponent<mainControl>().getCurrentLanguage)
        {
            // With no argument, changeLanguage reads the language from mainControl itself;
            // currentLanguage is only updated afterwards.
            changeLanguage();
            currentLanguage = mainControlObject.GetComponent<mainControl>().getCurrentLanguage;
        }

        // This runs after the language check, so the reloaded picture uses the current language.
        if (resetLetterTexture)
        {
            changeLetterTexture(currentLanguage);
            resetLetterTexture = false;
        }

        // Neighbours are recomputed every frame before the single-card flag and the pictures use
        // them.
        checkLeftSide();
        checkRightSide();
        checkUpSide();
        checkDownSide();

        if (gameObject.tag == "letter")
        {
            setLetterTexture();
        }

        if (gameObject.tag == "mathSymbol")
        {
            isSingleLetter = (leftLetterName == null) && (rightLetterName == null);
        }
    }

    /// <summary>
    /// Both left corners must report a horizontal contact with the same card name. For example,
    /// corner1 seeing "A" and corner2 seeing "B" gives null, because the card straddles two others.
    /// </summary>
    private void checkLeftSide()
    {
        if (ct_corner1.horizontalCollision == true && ct_corner2.horizontalCollision == true)
        {
            if (ct_corner1.getHorizontalLetterName == ct_corner2.getHorizontalLetterName)
            {
                leftLetterName = ct_corner1.getHorizontalLetterName;
            }
            else
            {
                leftLetterName = null;
            }
        }
        else
        {
            leftLetterName = null;
        }
    }

    private void checkRightSide()
    {
        if (ct_corner3.horizontalCollision == true && ct_corner4.horizontalCollision == true)
        {
            if (ct_corner3.getHorizontalLetterName == ct_corner4.getHorizontalLetterName)
            {
                rightLetterName = ct_corner3.getHorizontalLetterName;
            }
            else
            {
                rightLetterName = null;
            }
        }
        else
        {
            rightLetterName = null;
        }
    }

    /// <summary>
    /// The top edge uses corners 1 and 4 and their vertical contact flags, not the horizontal ones.
    /// </summary>
    private void checkUpSide()
    {
        if (ct_corner1.verticalCollision == true && ct_corner4.verticalCollision == true)
        {
            if (ct_corner1.getVerticalLetterName == ct_corner4.getVerticalLetterName)
            {
                upLetterName = ct_corner1.getVerticalLetterName;
            }
            else
            {
                upLetterName = null;
            }
        }
        else
        {
            upLetterName = null;
        }
    }

    /// <summary>
    /// The bottom edge uses corners 2 and 3, again with the vertical flags.
    /// </summary>
    private void checkDownSide()
    {
        if (ct_corner2.verticalCollision == true && ct_corner3.verticalCollision == true)
        {
            if (ct_corner2.getVerticalLetterName == ct_corner3.getVerticalLetterName)
            {
                downLetterName = ct_corner2.getVerticalLetterName;
            }
            else
            {
                downLetterName = null;
            }
        }
        else
        {
            downLetterName = null;
        }
    }

    /// <summary>
    /// Called only for letter cards, which have both picture objects.
    /// </summary>
    private void setLetterTexture()
    {
        textureSetTimer += Time.deltaTime;
        // Returns until more than a second has built up, then resets the timer at the end.
        if (textureSetTimer <= 1.0f) return;

        isSingleLetter = (leftLetterName == null) && (rightLetterName == null) && (upLetterName == null) && (downLetterName == null);
        // For an invalid letter, the letter picture is always shown and the word picture is added
        // when any neighbour exists. For a valid letter, exactly one of the two is shown.
        if(isValidLetter == false)
        {
            textureObject.SetActive(true);
            textureObject_2.SetActive(!isSingleLetter);
        }
        else
        {
            textureObject.SetActive(isSingleLetter);
            textureObject_2.SetActive(!isSingleLetter);
        }
        textureSetTimer = 0.0f;
    }

    /// <summary>
    /// Letters reload their picture in the new language; math symbols drop any "alarmLight" child
    /// instead.
    /// </summary>
    private void changeLanguage(string clang = null)
    {
        if (gameObject.tag == "letter")
        {
            string _lng;
            if (clang == null)
            {
                // This needs mainControlObject to be set, which only holds on the call from
                // Update.
                _lng = mainControlObject.GetComponent<mainControl>().getCurrentLanguage;
            }
            else
            {
                _lng = clang;
            }
            changeLetterTexture(_lng);
        }else if (gameObject.tag == "mathSymbol")
        {
            Transform alarmLightTransform = gameObject.transform.Find("alarmLight");
            if(alarmLightTransform != null)
            {
                Destroy(alarmLightTransform.gameObject);
            }
        }
    }
    /// <summary>
    /// Returns the path unchanged; both sprite loads go through it.
    /// </summary>
    string setPathCrossPlatform(string path)
    {
        return path;
    }
    /// <summary>
    /// The language is set on letterTextureControl first so that textureID reflects it. The sprite
    /// is then loaded from "Textures/wordImages/pic_&lt;textureID&gt;", falling back to
    /// "pic_undefinedLetter" and marking the letter invalid.
    /// </summary>
    private void changeLetterTexture(string _lng)
    {
        gameObject.GetComponent<letterTextureControl>().setLetterLanguage(_lng);

        string resPath = "Textures/wordImages/";
        resPath = resPath + "pic_" + gameObject.GetComponent<letterTextureControl>().textureID;
        Sprite _newTexture = Resources.Load<Sprite>(setPathCrossPlatform(resPath));
        if (_newTexture == null)
        {
            resPath = "Textures/wordImages/pic_undefinedLetter";
            _newTexture = Resources.Load<Sprite>(setPathCrossPlatform(resPath));
            isValidLetter = false;
        }
        else
        {
            isValidLetter = true;
        }

        // Math symbols never create textureObject, so for them only isValidLetter changes.
        if (textureObject != null)
        {
            textureObject.transform.GetChild(0).GetComponent<Image>().sprite = _newTexture;
        }
    }
}
