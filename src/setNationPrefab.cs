using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// On a nation word's animation, named "&lt;id&gt;_animation &lt;WORD&gt;": shows the nation's info
/// in the current language on the nation info ticker.
/// </summary>
public class setNationPrefab : MonoBehaviour
{
    void Start()
    {
        string nationId = this.transform.name.Substring(0, this.transform.name.IndexOf("_"));
        string lng = GameObject.FindGameObjectWithTag("MainControl").GetComponent<mainControl>().getCurrentLanguage;
        string resourceName = "Dictionaries/NationInfo/" + lng + "/" + nationId;
        GameObject.FindGameObjectWithTag("nationInfoText").GetComponent<Text>().text = Resources.Load<TextAsset>(resourceName).text.Trim();
    }
}
