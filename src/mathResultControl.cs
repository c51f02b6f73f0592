using UnityEngine;

/// <summary>
/// Holds an equation string and a flag that it is a question.
/// </summary>
public class mathResultControl : MonoBehaviour {
    bool isQuestion;
    string mathString = string.Empty;

    public string equationString {
        get {
            return mathString;
        }
        set {
            mathString = value;
        }
    }

    public bool questionState {
        get {
            return isQuestion;
        }
        set {
            isQuestion = value;
        }
    }
}
