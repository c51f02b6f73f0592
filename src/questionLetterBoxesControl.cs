using UnityEngine;

/// <summary>
/// The word on show on the question screen.
/// </summary>
public class questionLetterBoxesControl : MonoBehaviour
{
    public int wordId;
    public string questionWord;
}
