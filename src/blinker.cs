/*
 * Switches between two lights once per second, starting with both off.
 */
using UnityEngine;

public class blinker: MonoBehaviour{
public GameObject light1;
public GameObject light2;

private float blinkTimer;
private int blinkPhase;

    void Start () {

        light1.SetActive (false);
        light2.SetActive (false);
		
	}

	void FixedUpdate () {

		changing ();
		
	}
	private void changing(){

		blinkTimer = blinkTimer + Time.deltaTime;
		// The phase is whole seconds elapsed mod 2: a timer of 2.4 gives 0 and turns light1 on,
		// while 3.1 gives 1 and turns light2 on.
		blinkPhase = (int)blinkTimer; 
		blinkPhase = (blinkPhase%2);
		if(blinkPhase==0){
			light1.SetActive (true);
			light2.SetActive (false);
		}
		else{
			light1.SetActive (false);
			light2.SetActive (true);
		}
	}
}
