/*
 * Cycles through three languages on a button press and shows the matching flag sprite and a sound
 * from the attached Image and AudioSource. The display name starts as the first entry, but Start
 * does not set a flag sprite.
 */
using UnityEngine;
using UnityEngine.UI;

public class languageControlScript : MonoBehaviour {

    // Start with default language as '0'
    int currentLanguageId = 0;
    /// <summary>
    /// This holds the display name from definedLanguages, not a short code.
    /// </summary>
    string currentLanguage;

    string[] definedLanguages = new string[] { "Türkçe", "English", "Deutsch"};

    AudioSource auSource;


    public string strCurrentLanguage { get { return this.currentLanguage; } }

	// Use this for initialization
	void Start () {
        auSource = this.gameObject.GetComponent<AudioSource>();
        currentLanguage= definedLanguages[currentLanguageId];
	}
	
    public void changeLanguageButtonEvent () {

        this.currentLanguageId ++;
        // This wraps the index around. For example, from 2 the value becomes 3 % 3 = 0, which is
        // back to the first language.
        this.currentLanguageId = currentLanguageId % definedLanguages.Length;
        this.currentLanguage = definedLanguages[currentLanguageId];

        string textureInResource = string.Empty;

        if (this.currentLanguageId == 0){
            textureInResource="Textures/flags/trFlag";
        }
		else if (this.currentLanguageId == 1)
		{
			textureInResource="Textures/flags/engFlag";
		}
		else if (this.currentLanguageId == 2)
		{
			textureInResource="Textures/flags/deFlag";
		}

        // Only reachable if the index is outside 0 to 2, which the modulo above prevents while
        // there are three languages.
        if (textureInResource == string.Empty)
        { return;}

        Sprite _spriteToset = Resources.Load<Sprite>(textureInResource);
        this.gameObject.GetComponent<Image>().sprite= _spriteToset;

        // The sound is not restarted if the button is pressed again while it is still playing.
        if(!auSource.isPlaying){
            auSource.Play();
        }

    }
	

}
