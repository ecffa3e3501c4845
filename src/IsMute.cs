/*
 * Mutes or unmutes the attached AudioSource from the saved preference picked by name, "Sound" or
 * "Music": a stored 0 mutes, any other value unmutes, and other names leave it unchanged.
 */
using UnityEngine;

public class IsMute : MonoBehaviour {

	public static IsMute instance;


	public string name;

	void Awake(){
		if (instance == null) {
			instance = this;
		} else if (instance != this) {
			Destroy (gameObject);
		}
		_ManageSound();
	}

	public void _ManageSound(){

		if (name  == "Sound") {

			if (PlayerPrefs.GetInt ("Sound") == 0) {
				GetComponent<AudioSource> ().mute = true;
			}
			else {
				
				GetComponent<AudioSource> ().mute = false;
			}

		}

		else if(name == "Music"){
			if (PlayerPrefs.GetInt ("Music") == 0) {
				GetComponent<AudioSource> ().mute = true;
			}
			else {

				GetComponent<AudioSource> ().mute = false;
			}		}


	}
}
