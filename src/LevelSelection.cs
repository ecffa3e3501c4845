/*
 * Drives the level-select screen from the saved "Levels" value, the highest unlocked level index.
 * Start selects that level, scrolls the list to it, fills in best times and sets each button's
 * lock state. Picking the next locked level can play a rewarded video whose completion unlocks it.
 * The chosen index is kept in the static levelNo, which GameManager reads to choose its level
 * settings.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Sdkbox;

public class LevelSelection : MonoBehaviour {

	public static int levelNo ;
	public GameObject levelContainer;

	public GameObject[] panels;


	public AudioSource music_source;
	public AudioSource sound_source;

	/// <summary>
	/// List offset for each level index, used by setContainerPos to bring the selected level into
	/// view.
	/// </summary>
	public float[] yPos;


	public Text[] bestTimeText;

	public Sprite[] n_level;
	public Sprite[] p_level;


	public Image[] levelImage;

	void Start(){

		levelNo = PlayerPrefs.GetInt("Levels");
		selectedLevelImg (levelNo);
		setContainerPos (levelNo);
		getBestTime ();
		unlockAndRewardScenerio (levelNo);
		btnLevelEvent (levelNo);
	}

	public void activatingPanels(int val){


		for (int i = 0; i < panels.Length; i++) {

			if (i == val) {
				panels [i].SetActive (true);
			} else {

				panels [i].SetActive (false);

			}
		}

	}
	void setContainerPos(int val){
	
		levelContainer.GetComponent<RectTransform> ().localPosition = new Vector3(0, yPos [val],0);

	}

	/// <summary>
	/// Shows each level's saved best time; a level with no record reads 0 and shows 00:00.
	/// </summary>
	void getBestTime(){
	
		for (int i = 0; i < bestTimeText.Length; i++) {

			string timeMinute = Mathf.Floor(PlayerPrefs.GetFloat ("Timer" + i) / 60).ToString("00");
			string timeSeconds = Mathf.Floor(PlayerPrefs.GetFloat ("Timer" + i) % 60).ToString("00");

			bestTimeText[i].text = string.Format("{0:0}:{1:00}", timeMinute, timeSeconds);

		}

	}



	/// <summary>
	/// The selected level gets its p_level sprite and every other level its n_level sprite.
	/// </summary>
	void selectedLevelImg(int val){
	
		for (int i = 0; i < n_level.Length; i++) {
		
			if (i == val) {
			
				levelContainer.transform.GetChild (i).GetComponent<Image> ().sprite = p_level [i];

			} else {
			
				levelContainer.transform.GetChild (i).GetComponent<Image> ().sprite = n_level [i];

			
			}
		
		
		
		}
	
	
	}



	/// <summary>
	/// Unlocked levels are simply selected. Only the level right after the highest unlocked one, up
	/// to 9, can be unlocked: through rewarded video placement 2 when one is ready, otherwise panel
	/// 1 is shown. Later levels do nothing.
	/// </summary>
	public void btnLevelEvent(int val){

		if (val <= PlayerPrefs.GetInt ("Levels")) {

			levelNo = val;
			selectedLevelImg (val);
	
		} 

		else if (val <= 9 && val == PlayerPrefs.GetInt ("Levels") + 1 ) {

			if (PluginsInitialization.isPluginInitialized) {

				if (ConsoliAds.Instance.IsRewardedVideoAvailable (2)) {
					
					ConsoliAds.Instance.ShowRewardedVideo (2);
					PluginsInitialization.isRewarded = false;


				} else {
					activatingPanels (1);
				}
			}
			else {
			
				activatingPanels (1);
			
			}
		}
	


	}


	public void btnSelect(){

		// Moves by build index, so it depends on the scene order in the build settings.
		Application.LoadLevel (Application.loadedLevel + 1);


	}

	public void btnBack(){
		Application.LoadLevel (Application.loadedLevel - 1);
	}





	/// <summary>
	/// Children 1 and 2 of each level button mark its state: both are hidden up to val, child 1 is
	/// shown on the level after the saved progress, and child 2 on every later one. Example: with
	/// Levels at 3, buttons 0 to 3 are open, button 4 shows child 1 and buttons 5 onward show child
	/// 2.
	/// </summary>
	public void unlockAndRewardScenerio(int val){

		for (int i = 0; i < levelContainer.transform.childCount; i++) {

			if (i <= val) {
				levelContainer.transform.GetChild (i).GetChild (1).gameObject.SetActive (false);
				levelContainer.transform.GetChild (i).GetChild (2).gameObject.SetActive (false);


			} 

			else if (val <= 9 && i == PlayerPrefs.GetInt ("Levels")+1) {

				levelContainer.transform.GetChild (i).GetChild (1).gameObject.SetActive (true);
				levelContainer.transform.GetChild (i).GetChild (2).gameObject.SetActive (false);


			}

			else {

				levelContainer.transform.GetChild (i).GetChild (1).gameObject.SetActive (false);
				levelContainer.transform.GetChild (i).GetChild (2).gameObject.SetActive (true);

			}




		}


	}

	void OnEnable(){

		if (PluginsInitialization.isPluginInitialized) {
			ConsoliAds.Instance.LoadRewarded (2);
		}
		ConsoliAds.onRewardedVideoAdCompletedEvent += GiveReward;
	}


	public void showRewardedVideo(){

		if (PluginsInitialization.isPluginInitialized) {

		}

	}


	/// <summary>
	/// Same once-per-show guard as GameManager's GiveReward, on the shared isRewarded flag.
	/// </summary>
	public void GiveReward(){


		if (PluginsInitialization.isRewarded == false) {
			

				rewardComplete ();
				PluginsInitialization.isRewarded = true;
			

		

		}
	}




	void OnDisable(){

		ConsoliAds.onRewardedVideoAdCompletedEvent -= GiveReward;
	}


	/// <summary>
	/// Unlocks one more level, capped at 9, and refreshes the buttons.
	/// </summary>
	public void rewardComplete(){
		if (PlayerPrefs.GetInt ("Levels") < 9) {
			PlayerPrefs.SetInt ("Levels", PlayerPrefs.GetInt ("Levels") + 1);
			unlockAndRewardScenerio (PlayerPrefs.GetInt ("Levels"));
		}
	}
}
