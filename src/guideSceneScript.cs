/*
 * Keeps a one-time guide flag in userLogs.txt under the persistent data path. The guide counts as
 * done only when the file's content is exactly the marker string, with no extra whitespace.
 */
using UnityEngine;
using System.IO;

public class guideSceneScript : MonoBehaviour {

	bool isGuidingOk;


	void Awake(){

		string _filePath = Application.persistentDataPath + Path.DirectorySeparatorChar + "userLogs.txt";

		if(!File.Exists(_filePath)){
			// The file is created empty so the read below cannot fail on a first run.
			File.WriteAllText(_filePath,string.Empty);
		}

		string _fileContents = File.ReadAllText(_filePath);

		if(_fileContents == "Belsavex3D"){
			this.isGuidingOk=true;
		}else{
			this.isGuidingOk=false;
		}

	}

	/// <summary>
	/// Only true has an effect: it writes the marker and sets the flag. False leaves both the file
	/// and the flag unchanged.
	/// </summary>
	public void setGuiding(bool _val){

		if(_val==true){


			string _filePath = Application.persistentDataPath + Path.DirectorySeparatorChar + "userLogs.txt";

			File.WriteAllText(_filePath,"Belsavex3D");
			this.isGuidingOk=true;

		}


	}


	public bool getGuidingState{get{return this.isGuidingOk;}}


}
