/*
 * Shows guide text in the current language until the guide scene control reports guiding as done,
 * then removes itself. Both control objects are found by tag in Start and read every frame.
 */
using UnityEngine;

public class guideScreenControl : MonoBehaviour {

	float _setTimer=0f;

	public GameObject trTextObject;
	public GameObject engTextObject;
	public GameObject deTextObject;

	GameObject guideSceneControlObject, mainControlObject;

	// Use this for initialization
	void Start () {
		guideSceneControlObject = GameObject.FindGameObjectWithTag("guideControlObject");
		mainControlObject = GameObject.FindGameObjectWithTag("MainControl");
	}
	
	// Update is called once per frame
	void Update () {


		if(guideSceneControlObject.GetComponent<guideSceneScript>().getGuidingState)
		{
			// Destroy takes effect at the end of the frame, so the rest of this Update still runs
			// once.
			Destroy(this.gameObject);
		}

		_setTimer+=Time.deltaTime;

		// The timer is never reset. After the first 1.333 seconds, the language is re-applied on
		// every frame.
		if(_setTimer >= 1.333f)
		{
			// Only the codes "tr", "eng" and "de" are handled. Any other value leaves the three
			// text objects as they are.
			string _currentLanguage = mainControlObject.GetComponent<mainControl>().getCurrentLanguage;
			

			if(_currentLanguage=="tr")
			{
				setObjectState(trTextObject,true);
				setObjectState(engTextObject,false);
				setObjectState(deTextObject,false);
			}
			else if(_currentLanguage=="eng"){

				setObjectState(trTextObject,false);
				setObjectState(engTextObject,true);
				setObjectState(deTextObject,false);
			}
			else if(_currentLanguage=="de"){

				setObjectState(trTextObject,false);
				setObjectState(engTextObject,false);
				setObjectState(deTextObject,true);
			}


		}
	}


	void setObjectState(GameObject _go, bool _state)
	{
		_go.SetActive(_state);


		int _childCount = _go.transform.childCount;
		for (int i = 0; i < _childCount; i++) 
		{
			// Children are activated whatever _state is. An inactive parent still hides them.
			_go.transform.GetChild(i).gameObject.SetActive (true);

		}
	}
}
