/*
 * A word animation sits under a card and each frame compares its own name with that card's current
 * horizontal or vertical word. It removes itself after more than 1.13 seconds of mismatch or of
 * the card's collider being disabled. Before going, it clears the animated flag and the word on
 * the word's first letter card, empties the nation info text if it has setNationPrefab, and closes
 * the word selection screen if that screen is open.
 */
using UnityEngine;

public class animationObjectControl : MonoBehaviour
{
    private float objectTimer;
    private bool isHorizontalWord;

    private int nameSeparatorInd;
    private bool checkObject;

    private GameObject firstLetter;
    private string objectName;
    private GameObject parentObject;
    /// <summary>
    /// Must be set by whoever creates this object; left unset, it is false and the vertical word is
    /// used.
    /// </summary>
    public bool setIsHorizontalVal
    {
        set { isHorizontalWord = value; }
    }
    public GameObject firstLetterObject
    {
        get { return firstLetter; }
        set { firstLetter = value; }
    }
    // Start is called before the first frame update
    void Start()
    {
        checkObject = false;
        objectTimer = 0.0f;
        // The word is the part of the name after the first space: "anim CAT" gives index 5 and
        // "CAT". A name with no space gives index 0, so the whole name is used.
        nameSeparatorInd = this.transform.name.IndexOf(" ") + 1;
        objectName = this.transform.name.Substring(nameSeparatorInd, this.transform.name.Length - nameSeparatorInd);

        parentObject = this.transform.parent.gameObject;
    }

    // Update is called once per frame
    void Update()
    {
        string horWord = parentObject.GetComponent<AdjacentLetterControl>().inWordHorizontal;
        string vertWord = parentObject.GetComponent<AdjacentLetterControl>().inWordVertical;

        if (isHorizontalWord == true)
        {
            checkObject = (horWord == objectName); 
        }else
        {
            checkObject = (vertWord == objectName);
        }

        // Any frame with a match restarts the timer, so mismatches shorter than 1.13 seconds leave
        // the object in place.
        if (checkObject == false || parentObject.GetComponent<BoxCollider>().enabled == false)
        {
            objectTimer += Time.deltaTime;

            if (objectTimer > 1.13f)
            {
                destroyObject();
            }
        }
        else
        {
            objectTimer = 0.0f;
        }
    }

    /// <summary>
    /// firstLetterObject must already be set, because it is used without a null check.
    /// </summary>
    public void destroyObject(float _inSeconds = 0.0f)
    {
        if (isHorizontalWord == true)
        {
            firstLetter.GetComponent<AdjacentLetterControl>().horizontalAnimated = false;
            firstLetter.GetComponent<AdjacentLetterControl>().inWordHorizontal = null;
        }
        else
        {
            firstLetter.GetComponent<AdjacentLetterControl>().verticalAnimated = false;
            firstLetter.GetComponent<AdjacentLetterControl>().inWordVertical = null;
        }

        if (this.gameObject.GetComponent<setNationPrefab>() != null)
        {
            GameObject infoPanelTxt = GameObject.FindGameObjectWithTag("nationInfoText");
            infoPanelTxt.GetComponent<UnityEngine.UI.Text>().text = string.Empty;
        }

        GameObject mainControlObject = GameObject.FindWithTag("MainControl");
        if(mainControlObject != null)
        {
            if(mainControlObject.GetComponent<WordSimilarityControl>().selectWordScreenObject.activeSelf == true)
            {
                mainControlObject.GetComponent<mainControl>().closeSelectWordScreen();
            }
        }

        Destroy(this.transform.gameObject, _inSeconds);
    }
}
