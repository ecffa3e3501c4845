/*
 * Loads the scene named "3" asynchronously as soon as this object starts and logs once the load
 * has finished.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Loading : MonoBehaviour {


	IEnumerator Start(){

		AsyncOperation async = Application.LoadLevelAsync ("3");
		yield return async;
		Debug.Log ("Loading complete");
	}



}
