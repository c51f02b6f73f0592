using UnityEngine;

/// <summary>
/// Ends the guide once this card is seen: its BoxCollider, added in AdjacentLetterControl.Start,
/// is enabled only while the card is in view.
/// </summary>
public class setGuiding : MonoBehaviour
{
    GameObject guideControlObject;

    void Start()
    {
        guideControlObject = GameObject.FindGameObjectWithTag("guideControlObject");
    }

    void Update()
    {
        BoxCollider bCollider = gameObject.GetComponent<BoxCollider>();
        if (bCollider != null && bCollider.enabled && !guideControlObject.GetComponent<guideSceneScript>().getGuidingState)
        {
            guideControlObject.GetComponent<guideSceneScript>().setGuiding(true);
        }
    }
}
