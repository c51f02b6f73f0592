/*
 * Moves this object back and forth along the straight line between two letter transforms. Both
 * setters must be called before initializeVariables, which places the object at the first letter
 * facing the last and sets each leg to two seconds per letter. Walking begins only once startWalk
 * is set true.
 */
using UnityEngine;

public class mascotWalkingScript : MonoBehaviour
{
    Transform firstLetterTransform;
    Transform lastLetterTransform;
    Vector3 startPos;
    float walkingPeriodinSecs = 5;
    float walkLength;
    bool direction = true;
    bool isStarted;

    public Transform setFirstLetterTransform {
        set {
            this.firstLetterTransform = value;
        }
    }

    public Transform setLastLetterTransform {
        set {
            this.lastLetterTransform = value;
        }
    }

    public void initializeVariables(int _nLetters) {
        walkLength = Vector3.Distance(firstLetterTransform.position, lastLetterTransform.position);
        walkingPeriodinSecs = _nLetters * 2;
        startPos = firstLetterTransform.position;
        this.transform.position = firstLetterTransform.position;
        this.transform.forward = (lastLetterTransform.position - firstLetterTransform.position).normalized;
        // Only the yaw is kept, so the object stays upright even when the letters differ in
        // height.
        this.transform.localEulerAngles = new Vector3(0, this.transform.localEulerAngles.y, 0);
    }

    public bool startWalk {
        set {
            this.isStarted = value;
        }
    }

    void Update()
    {
        if (isStarted) {
            walk();
        }
    }

    /// <summary>
    /// The route length is measured again each frame, so moving letters stretch or shrink the path.
    /// The step is length / period * deltaTime: 4 letters give an 8 s leg, and a 6-unit route moves
    /// 0.75 units per second.
    /// </summary>
    void walk() {
        walkLength = Vector3.Distance(firstLetterTransform.position, lastLetterTransform.position);
        float walkStep = ((walkLength / walkingPeriodinSecs) * Time.deltaTime);
        // Once the object is past the far end, direction flips and it snaps to the endpoint it
        // just reached, facing back, so overshoot does not build up.
        if (Vector3.Distance(this.transform.position, startPos) > walkLength) {
            direction = !direction;
            if (direction) {
                startPos = firstLetterTransform.position;
                this.transform.position = firstLetterTransform.position;
                this.transform.forward = (lastLetterTransform.position - firstLetterTransform.position).normalized;
                this.transform.localEulerAngles = new Vector3(0, this.transform.localEulerAngles.y, 0);
            }
            else {
                startPos = lastLetterTransform.position;
                this.transform.position = lastLetterTransform.position;
                this.transform.forward = (firstLetterTransform.position - lastLetterTransform.position).normalized;
                this.transform.localEulerAngles = new Vector3(0, this.transform.localEulerAngles.y, 0);
            }
        }
        this.transform.position += this.transform.forward * walkStep;
    }
}
