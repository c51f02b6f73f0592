/*
 * Tracks whether a corner object named corner1 to corner4 is touching its horizontal and vertical
 * partner corners on another object, and records that object's parent name for each direction.
 * Start picks the two partner names from this object's own name. The trigger callbacks set the
 * flags, and exit events or a periodic timer clear them. Other code reads the public flags and the
 * two letter-name properties.
 */
using UnityEngine;

public class CornerCollisionControl : MonoBehaviour
{
    public bool horizontalCollision = false;
    public bool verticalCollision = false;

    string horizontalCornerName, verticalCornerName;
    string horizontalLetterName, verticalLetterName;

    /// <summary>
    /// Time since the last forced clear, used by Update to drop stale contacts.
    /// </summary>
    float _dtime = 0f;

    public string getHorizontalLetterName { get { return horizontalLetterName; } }
    public string getVerticalLetterName { get { return verticalLetterName; } }

    // Use this for initialization
    void Start()
    {
        // The corners form a ring. For example, corner1 pairs horizontally with corner4 and
        // vertically with corner2. Any other object name leaves both partner names null, so no
        // collider will match them.
        if (this.gameObject.name == "corner1")
        {
            this.horizontalCornerName = "corner4";
            this.verticalCornerName = "corner2";
        }

        else if (this.gameObject.name == "corner2")
        {
            this.horizontalCornerName = "corner3";
            this.verticalCornerName = "corner1";
        }

        else if (this.gameObject.name == "corner3")
        {
            this.horizontalCornerName = "corner2";
            this.verticalCornerName = "corner4";
        }

        else if (this.gameObject.name == "corner4")
        {
            this.horizontalCornerName = "corner1";
            this.verticalCornerName = "corner3";
        }

    }

    // Update is called once per frame
    void Update()
    {
        _dtime += Time.deltaTime;
        // Every 0.777 seconds both contacts are cleared. Corners still touching are set again by
        // OnTriggerStay on a later physics step.
        if (_dtime >= 0.777f)
        {
            this.horizontalCollision = false;
            this.horizontalLetterName = null;
            this.verticalCollision = false;
            this.verticalLetterName = null;
            _dtime = 0f;
        }
    }

    void OnTriggerEnter(Collider col)
    {
        if (!horizontalCollision && col.gameObject.name == this.horizontalCornerName)
        {
            this.horizontalCollision = true;
            // The stored name is the partner corner's parent, which is the object the corner
            // belongs to.
            this.horizontalLetterName = col.transform.parent.name;
        }

        if (!verticalCollision && col.gameObject.name == this.verticalCornerName)
        {
            this.verticalCollision = true;
            this.verticalLetterName = col.transform.parent.name;
        }
    }

    /// <summary>
    /// This repeats the OnTriggerEnter checks so that contacts cleared by the timer are restored
    /// while the overlap lasts.
    /// </summary>
    void OnTriggerStay(Collider col)
    {
        if (!horizontalCollision && col.gameObject.name == this.horizontalCornerName)
        {
            this.horizontalCollision = true;
            this.horizontalLetterName = col.transform.parent.name;
        }

        if (!verticalCollision && col.gameObject.name == this.verticalCornerName)
        {
            this.verticalCollision = true;
            this.verticalLetterName = col.transform.parent.name;
        }
    }

    /// <summary>
    /// The else-if clears at most one direction per exit. The two partner names assigned in Start
    /// always differ, so one exit can only match one of them.
    /// </summary>
    void OnTriggerExit(Collider col)
    {
        if (col.gameObject.name == this.horizontalCornerName)
        {
            this.horizontalCollision = false;
            this.horizontalLetterName = null;
        }
        else if (col.gameObject.name == this.verticalCornerName)
        {
            this.verticalCollision = false;
            this.verticalLetterName = null;
        }
    }
}
