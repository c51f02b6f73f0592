using UnityEngine;

public class letterTextureControl : MonoBehaviour {


	string currentTextureId="BELSAVEX3D";


	string currentLetterName=string.Empty;


	public string textureID{get{return this.currentTextureId;}}

	public string letterName{get{return this.currentLetterName;}}


	public void setLetterLanguage(string _lng){

		string _languagePath="Dictionaries/LetterTextureIDs/";

        // Only the first character of the object's name is used as the letter.
        currentLetterName = this.transform.name[0].ToString();

		if(_lng=="eng")
		{


            if(this.currentLetterName=="İ"){
                this.currentLetterName = "%";
            }
            else if(this.currentLetterName=="I"){
                this.currentLetterName = "i";
            }
            else
            {
                this.currentLetterName = this.currentLetterName.ToLower();
            }

			_languagePath = _languagePath + "eng/";
		}
		else if(_lng=="tr")
		{
			

            if(this.currentLetterName=="I"){
                this.currentLetterName = "ı";
            }
            else if(this.currentLetterName=="İ"){
                this.currentLetterName = "i";
            }
			else
			{
				this.currentLetterName = this.currentLetterName.ToLower();
			}

			_languagePath = _languagePath + "tr/";
		}
        else if(_lng=="de")
        {
            if(this.currentLetterName=="İ"){
                this.currentLetterName = "%";
            }
            else if(this.currentLetterName=="I"){
                this.currentLetterName = "i";
            }
            else
            {
                this.currentLetterName = this.currentLetterName.ToLower();
            }

            _languagePath = _languagePath + "de/";
        }

        this.setLetterTextureID (_languagePath);


	}

	private void setLetterTextureID(string _resPath)
	{



        // A resulting path looks like "Dictionaries/LetterTextureIDs/tr/a".
        TextAsset _letterTextureMapper =  Resources.Load<TextAsset>(setPathCrossPlatform(_resPath+currentLetterName));

        if(_letterTextureMapper == null)
        {
            this.currentTextureId="undefinedLetter";
            return;
        }


        // Nitekim 'Resources.Load' metodu için herhangi bir uzantı tanımlamaya gerek yoktur. Sadece dosya adının belirtilmesi yeterli gelmektedir.
        string[] _dataSplit =  _letterTextureMapper.text.Split('\n');
         

		// Two pieces means one line followed by a final newline. Substring drops that line's last
		// character.
		if (_dataSplit.Length == 2) 
		{
			this.currentTextureId=_dataSplit[0].Substring(0,_dataSplit[0].Length-1);
			return;
		}

		// Text Id selection
		int _textId=0;
		string _newTextureId=this.currentTextureId;
		int _sayac=0;
		// The loop retries until the picked ID differs from the current one, giving up after three
		// tries and then keeping the last pick.
		while (this.currentTextureId==_newTextureId) 
		{
			if(_sayac>=3){break;}


            // Random.Range with integers excludes its maximum, so the piece after the final
            // newline is never chosen. For example, 4 pieces give indices 0 to 2.
            _textId = Random.Range (0,_dataSplit.Length-1); //------------> last char is \n
			_newTextureId=_dataSplit[_textId].Substring(0,_dataSplit[_textId].Length-1);

			_sayac++;
		}

		this.currentTextureId=_newTextureId;

	}


    /// <summary>
    /// This returns the path unchanged.
    /// </summary>
    string setPathCrossPlatform (string path){

		return path;
    }



}
