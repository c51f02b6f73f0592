/*
 * Starts loading mainScene asynchronously as soon as this object starts.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement; 

public class loadingSceneScript : MonoBehaviour {

	AsyncOperation async;

	// Use this for initialization
	void Start () {

		StartCoroutine(myLoadLevel("mainScene"));

	}
	

	IEnumerator myLoadLevel(string _level)
	{
		async = SceneManager.LoadSceneAsync(_level);
		// The coroutine waits here until the scene load operation completes.
		yield return async;
	}
}
