/*
 * The start's stand-in for the AR tracker: a card out of view has its colliders disabled, from
 * its first frame on; show puts it on the table and enables them, hide disables them again.
 */
using UnityEngine;

public class CardTracker : MonoBehaviour
{
    // Runs after AdjacentLetterControl.Start, which adds the card's BoxCollider, and before any
    // Update.
    void Start()
    {
        setColliders(false);
    }

    public void show(Vector3 position)
    {
        transform.position = position;
        setColliders(true);
    }

    public void hide()
    {
        setColliders(false);
    }

    void setColliders(bool state)
    {
        GetComponent<BoxCollider>().enabled = state;
        for (int i = 0; i < transform.childCount; i++)
        {
            if (transform.GetChild(i).GetComponent<BoxCollider>() != null && transform.GetChild(i).name.StartsWith("corner"))
            {
                transform.GetChild(i).GetComponent<BoxCollider>().enabled = state;
            }
        }
    }
}
