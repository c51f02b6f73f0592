using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The calculation that a touch on this icon reads aloud, and the icon's picture.
/// </summary>
public class reaadCalculationScript : MonoBehaviour
{
    public string readCalculationString;

    public void setWordIdImage(string _path)
    {
        gameObject.GetComponent<Image>().sprite = Resources.Load<Sprite>(_path);
    }
}
