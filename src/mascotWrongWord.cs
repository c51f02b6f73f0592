/*
 * Stores a wrongly written word and the GameObject holding its correction for other scripts; the
 * word keeps its built-in default until set.
 */
using UnityEngine;

public class mascotWrongWord : MonoBehaviour
{

    GameObject correctWordObject;
    string wrongWord = "hkjjkdfl";

    // Start is called before the first frame update
    void Start()
    {

    }

    public string wrongWrittenWord {
        get {
            return wrongWord;
        }
        set {
            wrongWord = value;
        }
    }

    public GameObject correctionObject {
        set { correctWordObject = value; }
        get { return correctWordObject; }
    }
}
