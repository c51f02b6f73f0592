/*
 * Holds one audio clip with an optional text, set together through setClipVariables; calling it
 * without a text leaves the text null rather than empty.
 */
using UnityEngine;

public class Belsavex3dSoundClip
{
	AudioClip audioClip;
    string clipText=string.Empty;

	public Belsavex3dSoundClip()
	{
		clipText= string.Empty;
	}

	public void setClipVariables(AudioClip _auclip,string _autext=null){
		this.audioClip=_auclip;
		this.clipText=_autext;
	}

	public AudioClip getAudioClip(){return this.audioClip;}
    public string getAudioText(){return this.clipText;}
}
