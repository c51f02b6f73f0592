using UnityEngine;

/// <summary>
/// The word that a touch on this read icon plays; German nouns as "artikel:WORD".
/// </summary>
public class readWordScript : MonoBehaviour
{
    public string readWord;
}
