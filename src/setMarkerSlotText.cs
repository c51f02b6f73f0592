using UnityEngine;

/// <summary>
/// A result or correction cube: shows "?" while hidden, else its own character.
/// </summary>
public class setMarkerSlotText : MonoBehaviour
{
    public string resultText;

    public void setMarkerText(bool _hidden = false)
    {
        if (_hidden)
        {
            gameObject.GetComponent<TextMesh>().text = "?";
        }
        else
        {
            gameObject.GetComponent<TextMesh>().text = resultText;
        }
    }
}
