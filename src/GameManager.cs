/*
 * Runs one level of the driving game. It reads the current level's settings from level_designing
 * using the static LevelSelection.levelNo. It then enables the ramp trucks and the starting
 * vehicle, tells each truck's checkpoint which vehicle to switch to, and counts the level timer
 * down once per second. Checkpoint passes, UI buttons and ad callbacks call back into the shared
 * instance, which advances the checkpoint count, swaps the visible panel and ends the level
 * through GameComplete or TimeUp. Best times and progress are saved in PlayerPrefs under "Timer"
 * plus the level number and under "Levels".
 */
using UnityEngine;
using EVP;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using GameAnalyticsSDK;


/// <summary>
/// Per-level settings, one entry of level_designing for each level index.
/// </summary>
[System.Serializable]

public class LevelDesigning{

	/// <summary>
	/// Time limit in seconds; checkTimer counts it down and GameComplete subtracts the time left
	/// from it to get the elapsed time.
	/// </summary>
	public float levelTimer;
	/// <summary>
	/// Child index in playerVehiclesContainer of the vehicle the level starts with; it also becomes
	/// every ramp truck's initialVehicle.
	/// </summary>
	public int initialVehicle;
	/// <summary>
	/// Number of checkpoints to pass; reaching this count finishes the level instead of assigning a
	/// next vehicle.
	/// </summary>
	public int checkPoints;
	/// <summary>
	/// Read at index currentCheckPoint to pick the vehicle each ramp truck hands over next, so it
	/// needs at least checkPoints entries; its length also sets how many ramp trucks are enabled.
	/// Example: checkPoints 3 reads entries 0, 1 and 2.
	/// </summary>
	public int[] nextVehicleNumber;



}

/// <summary>
/// The bike's HUD, filled by GameManager.ShowBikeUI.
/// </summary>
[System.Serializable]

public class BikeUIClass{

	public Image tachometerNeedle;
	public Image barShiftGUI;
	public Text speedText;
	public Text GearText;
}

/// <summary>
/// Level controller reached through the static instance; Awake keeps the first one and destroys the
/// object of any later duplicate.
/// </summary>
public class GameManager : MonoBehaviour
{
	public static GameManager instance;
	[HideInInspector]
	public int Switch;

	public BikeUIClass BikeUI;
	public Rigidbody myRigidbody;
	public BikeControl bikeScript;
	/// <summary>
	/// Cooldown in seconds after RestBike; Update runs it down to zero, and RestBike does nothing
	/// until it gets there.
	/// </summary>
	float restTime;
	/// <summary>
	/// Seconds remaining; copied from the level's levelTimer in Start and set to 60 by
	/// VideoComplete.
	/// </summary>
	public float m_levelTimer;

	public Text gamePlay_txtCheckPoint;
	public Text gamePlay_txtTimer;
	public Text txtbestTime;

	public Sprite[] levelEndHeaderSprites;
	public Image levelHeaderBar;

	public Sprite[] levelEndStatusSprites;
	public Image levelEndStatusImage;
	public GameObject[] Stars;
	public GameObject RemoveAdsGameObject;


	public LevelDesigning getLevelsProps{
	
		// Throws if levelNo is outside level_designing, so the array needs an entry for every
		// level index that can be reached.
		get{ return level_designing[LevelSelection.levelNo];}
	
	}


	public EVP.VehicleController vc;
	/// <summary>
	/// Index 0 holds the bike controls and index 1 the car controls, as Update reads them; the
	/// children of each are the input layouts picked by the "Control" preference.
	/// </summary>
	public GameObject[] controlsType;


	/// <summary>
	/// Chooses which controlsType entry changeInputType updates.
	/// </summary>
	public int m_controlType;

	public GameObject playerVehiclesContainer;
	public GameObject RampTruckContainer;

	/// <summary>
	/// Checkpoints passed so far; also the index into nextVehicleNumber.
	/// </summary>
	public int currentCheckPoint;

	public GameObject initVehiclePosContainer;

	public GameObject panelContainer;


	/// <summary>
	/// Filled in Awake from panelContainer's children, so a panel's index is its child order; here
	/// 0 is used during play and on resume, 1 on pause, 2 for the level end, 3 and 4 for the end of
	/// some levels, and 5 for the revive offer.
	/// </summary>
	public GameObject[] panels;

	public GameObject Audio;

	public GameObject btnContinue;

	public bl_MiniMap mini_map;
	public GameObject camViewContainer;
	/// <summary>
	/// Current camera view, cycling through 0, 1 and 2.
	/// </summary>
	public int camNo;



	public LevelDesigning[] level_designing;

	public RandomIconsHandling randIcon;


	/// <summary>
	/// Cycles the main camera between smooth follow (view 0) and two fixed views; views 1 and 2
	/// take children 0 and 1 of camViewContainer as the fixed position, hence camNo-1.
	/// </summary>
	public void btnCamChange(){

		camNo++;
		if (camNo > 2) {
			camNo = 0;
		}
		if (camNo == 0) {
			Camera.main.GetComponent<EVP.VehicleCameraController>().mode = EVP.VehicleCameraController.Mode.SmoothFollow;
		} else if (camNo == 1) {
			Camera.main.GetComponent<EVP.VehicleCameraController>().mode = EVP.VehicleCameraController.Mode.Fixed;
			Camera.main.GetComponent<EVP.VehicleCameraController>().targetFixedPosition = camViewContainer.transform.GetChild(camNo-1);

		} else if (camNo == 2) {
			Camera.main.GetComponent<EVP.VehicleCameraController>().mode = EVP.VehicleCameraController.Mode.Fixed;
			Camera.main.GetComponent<EVP.VehicleCameraController>().targetFixedPosition = camViewContainer.transform.GetChild(camNo-1);

		}

	}



	/// <summary>
	/// Panels are gathered here, before Start calls activatingPanels(0); the banner is hidden if
	/// the ad plugin is ready, and the remove-ads object is hidden if that purchase was already
	/// made.
	/// </summary>
	private void Awake(){

		if (instance == null) {
			instance = this;
		} else if (instance != this) {
			Destroy (gameObject);
		}


		panels = new GameObject[panelContainer.transform.childCount];
		for (int i = 0; i < panelContainer.transform.childCount; i++) {
			panels [i] = panelContainer.transform.GetChild (i).gameObject;
		}


		if (PluginsInitialization.isPluginInitialized) {
			ConsoliAds.Instance.HideBanner ();
		}


		if (PluginsInitialization.isRemoveAds) {
		
			RemoveAdsFunction ();
		}



	}

	void Start(){
	
		//*********Text Initialization********//
		gamePlay_txtCheckPoint.text = currentCheckPoint + " / " + getLevelsProps.checkPoints;
		m_levelTimer = getLevelsProps.levelTimer;


		//*********Level Designing**********//
		activatingRampTrucks();
		activatingPlayerVehicles();
		// currentCheckPoint is still 0 here, so every ramp truck first hands over the vehicle at
		// nextVehicleNumber[0].
		setNextVehicleToRampTrucks();
		setFirstVehicleOnLoad ();




		activatingPanels(0);


		// checkTimer runs at once and then every second, so the display drops one second right
		// away: a 120-second limit first reads 01:59.
		InvokeRepeating("checkTimer",0,1);



		Debug.Log ("Level " + LevelSelection.levelNo);
		GameAnalytics.NewProgressionEvent (GAProgressionStatus.Start, "Level", LevelSelection.levelNo.ToString ());
	}
	void Update () {
		
		// MoveTowards lowers the RestBike cooldown by the frame time and stops exactly at zero,
		// which the equality test in RestBike relies on.
		if(restTime!=0) restTime = Mathf.MoveTowards(restTime, 0, Time.deltaTime);

		// Only the active control set is served: the bike HUD is refreshed every frame, and with
		// the "Control" preference at 1 the on-screen steering wheel's clamped value drives the
		// bike or the car.
		if (controlsType [0].activeInHierarchy) {
			ShowBikeUI ();
			if (PlayerPrefs.GetInt ("Control") == 1) {
				bikeScript.steer = SteeringWheel.GetClampedValue ();
			}
		}
		else if(controlsType [1].activeInHierarchy){
			if (PlayerPrefs.GetInt ("Control") == 1) {
				vc.steerInput = SteeringWheel.GetClampedValue ();
			}
		}


	}


	/// <summary>
	/// Called once per second by InvokeRepeating. When time runs out it stops itself, then either
	/// offers the revive panel (5) if a rewarded video is ready or ends the level with TimeUp.
	/// </summary>
	public void checkTimer(){

		if (m_levelTimer <= 0) {
			CancelInvoke ("checkTimer");
			if (PluginsInitialization.isPluginInitialized) {
				if (ConsoliAds.Instance.IsRewardedVideoAvailable (5)) {
					activatingPanels (5);
				} else {
					TimeUp ();
				}
			}
			else {
				TimeUp ();
			}
		} 

		else {
			m_levelTimer--;


			// Minutes and seconds are each padded to two digits by ToString("00") before
			// formatting; example: 124 seconds left shows 02:04.
			string timeMinute = Mathf.Floor(m_levelTimer / 60).ToString("00");
			string timeSeconds = (m_levelTimer % 60).ToString("00");

			gamePlay_txtTimer.text = string.Format("{0:0}:{1:00}", timeMinute, timeSeconds);


		
		
		
	}
}

	/// <summary>
	/// Bike input setters called by UI controls; each forwards its value to the bike script.
	/// </summary>
	public void BikeAccelForward(float amount){bikeScript.accelFwd = amount;}

	public void BikeAccelBack(float amount){bikeScript.accelBack = amount;}

	public void BikeSteer(float amount){bikeScript.steerAmount = amount;}

	public void BikeHandBrake(bool HBrakeing){bikeScript.brake = HBrakeing;}

	public void BikeShift(bool Shifting){bikeScript.shift = Shifting;}

	/// <summary>
	/// Lifts the bike with a large upward force and turns it upright while keeping its heading,
	/// then blocks further resets for 2 seconds through restTime.
	/// </summary>
	public void RestBike()
	{
		if(restTime==0)
		{
			myRigidbody.AddForce(Vector3.up*500000);
			myRigidbody.MoveRotation(Quaternion.Euler(0, myRigidbody.transform.eulerAngles.y, 0));
			restTime = 2;
		}


	}

	public void RestCar(){
		vc.ResetVehicle ();
	}

	/// <summary>
	/// Tachometer angle in degrees, recalculated on each call.
	/// </summary>
	float needleAngle = -150f;
	/// <summary>
	/// Called every frame from Update while the bike controls are shown.
	/// </summary>
	public void ShowBikeUI(){

		BikeUI.speedText.text = ((int)bikeScript.speed).ToString();

		// With automatic gears, a positive gear above speed 1 shows in green, any other gear above
		// speed 1 shows R in red, and near standstill N is shown. With manual gears N comes first,
		// then any nonzero gear, and gear 0 shows R.
		if(bikeScript.bikeSetting.automaticGear)
		{
			if (bikeScript.currentGear > 0 && bikeScript.speed >1)
			{
				BikeUI.GearText.color = Color.green;
				BikeUI.GearText.text = bikeScript.currentGear.ToString();
			}
			else
			{
				if(bikeScript.speed > 1)
				{
					BikeUI.GearText.color = Color.red;
					BikeUI.GearText.text = "R";
				}
				else{
					BikeUI.GearText.color = Color.white;
					BikeUI.GearText.text = "N";
				}
			}
		}
		else
		{
			if(bikeScript.NeutralGear)
			{
				BikeUI.GearText.color = Color.white;
				BikeUI.GearText.text = "N";
			}else
			if (bikeScript.currentGear != 0)
			{
				BikeUI.GearText.color = Color.green;
				BikeUI.GearText.text = bikeScript.currentGear.ToString();
			}
			else
			{
				BikeUI.GearText.color = Color.red;
				BikeUI.GearText.text = "R";
			}

		}

		// Maps RPM to a needle angle: 0 RPM gives -175, 3000 gives -25, and from 5300 up the clamp
		// holds it at 90; the angle is negated for the Z rotation.
		needleAngle = bikeScript.motorRPM/20-175;
		needleAngle = Mathf.Clamp(needleAngle, -180, 90);
		BikeUI.tachometerNeedle.rectTransform.rotation = Quaternion.Euler(0, 0, -needleAngle);



		// powerShift is treated as a percentage: 50 draws the bar at half width.
		BikeUI.barShiftGUI.rectTransform.localScale = new Vector3(bikeScript.powerShift/100, 1, 1);


	}



	/// <summary>
	/// Car input setters for UI controls, written straight into the vehicle controller.
	/// </summary>
	public void carAccel(float val){
		
		vc.throttleInput = val;
	}


	public void carSteer(float val){
		
		vc.steerInput = val;
	}

	/// <summary>
	/// Shows only controlsType[val] and hides the rest, then lets changeInputType, which picks its
	/// set by m_controlType, choose the input layout.
	/// </summary>
	public void changeControls(int val){
	
		
		for (int i = 0; i < controlsType.Length; i++) {
		
			if (i == val) {
			
				controlsType [i].SetActive (true);

				changeInputType();
			} 
			else {
			
				controlsType [i].SetActive (false);
				
			}
		
		}
	
	}


	/// <summary>
	/// Called on each checkpoint pass. The last pass enables this object's child whose index is the
	/// level number; earlier passes retarget the ramp trucks to the next vehicle. Example: with 3
	/// checkpoints, passes 1 and 2 retarget and pass 3 enables the child.
	/// </summary>
	public void checkPointCount(){

		currentCheckPoint++;
		gamePlay_txtCheckPoint.text = currentCheckPoint +" / " + getLevelsProps.checkPoints;

		if (currentCheckPoint == getLevelsProps.checkPoints) {
			transform.GetChild (LevelSelection.levelNo).gameObject.SetActive (true);
		} else {
		
			setNextVehicleToRampTrucks ();
		}

	}

	/// <summary>
	/// Each ramp truck's child at index 6 carries the CheckPoint that receives the vehicle.
	/// </summary>
	public void setNextVehicleToRampTrucks(){
		

		for (int i = 0; i < RampTruckContainer.transform.childCount; i++) {
			RampTruckContainer.transform.GetChild (i).GetChild (6).GetComponent<CheckPoint> ().nextVehicle = playerVehiclesContainer.transform.GetChild (getLevelsProps.nextVehicleNumber[currentCheckPoint]).gameObject;
		}


	}

	public void setMiniMapTarget(GameObject val){

		mini_map.m_Target = val;

	}




	/// <summary>
	/// Gives every ramp truck the starting vehicle, moves that vehicle to the level's spawn point
	/// and makes the camera follow it; the last two steps run inside the loop, so with no ramp
	/// trucks neither happens.
	/// </summary>
	public void setFirstVehicleOnLoad(){


			for (int i = 0; i < RampTruckContainer.transform.childCount; i++) {

				RampTruckContainer.transform.GetChild (i).GetChild (6).GetComponent<CheckPoint> ().initialVehicle = playerVehiclesContainer.transform.GetChild (getLevelsProps.initialVehicle).gameObject;
				setPosition (LevelSelection.levelNo , playerVehiclesContainer.transform.GetChild (getLevelsProps.initialVehicle).gameObject);

				Camera.main.GetComponent<VehicleCameraController>().target = playerVehiclesContainer.transform.GetChild (getLevelsProps.initialVehicle);


			}

	}




	/// <summary>
	/// Enables as many ramp trucks as nextVehicleNumber has entries, starting from the first child,
	/// and disables the rest.
	/// </summary>
	public void activatingRampTrucks(){
		for (int i = 0; i < RampTruckContainer.transform.childCount; i++) {
			if (i < getLevelsProps.nextVehicleNumber.Length) {
				RampTruckContainer.transform.GetChild (i).gameObject.SetActive (true);
			} else {
				RampTruckContainer.transform.GetChild (i).gameObject.SetActive (false);
			}
		}

	}



	/// <summary>
	/// Leaves only the starting vehicle active.
	/// </summary>
	public void activatingPlayerVehicles(){
		for (int i = 0; i < playerVehiclesContainer.transform.childCount; i++) {
		
			if (i == getLevelsProps.initialVehicle) {
				playerVehiclesContainer.transform.GetChild (getLevelsProps.initialVehicle).gameObject.SetActive (true);
			} else {
				playerVehiclesContainer.transform.GetChild (i).gameObject.SetActive (false);
			}
		
		
		
		}
	
	}




	/// <summary>
	/// Points every ramp truck's initialVehicle at obj.
	/// </summary>
	public void setFirstVehicleAfterJump(GameObject obj){

		for (int i = 0; i < RampTruckContainer.transform.childCount; i++) {

			RampTruckContainer.transform.GetChild (i).GetChild (6).GetComponent<CheckPoint> ().initialVehicle = obj;


		}


	}

	/// <summary>
	/// Moves vehicle to the child of initVehiclePosContainer whose index is val; if val is past the
	/// last child the vehicle stays where it is.
	/// </summary>
	public void setPosition(int val  , GameObject vehicle){


		for (int i = 0; i < initVehiclePosContainer.transform.childCount; i++)
		{
			if (i == val) {

			vehicle.transform.position = initVehiclePosContainer.transform.GetChild (i).position;

			}
		}

	}




	/// <summary>
	/// Header sprite 0 is used on completion and 2 on time up.
	/// </summary>
	public void changeLevelEndHeader(int val){
	
		levelHeaderBar.sprite = levelEndHeaderSprites [val];

	}

	/// <summary>
	/// Status sprite 0 is used on completion and 1 on time up.
	/// </summary>
	public void changeLevelEndStatus(int val){

		levelEndStatusImage.sprite = levelEndStatusSprites [val];

	}




	/// <summary>
	/// Stops the timer, saves the best time and progress, and shows the result with a star rating.
	/// </summary>
	public void GameComplete(){
	
		btnContinue.SetActive (true);
		changeLevelEndHeader (0);
		changeLevelEndStatus (0);
		GameAnalytics.NewProgressionEvent (GAProgressionStatus.Complete, "Level", LevelSelection.levelNo.ToString ());

		instance.Audio.SetActive (false);



		// Level 9 shows panel 3 and starts the icon updates, levels 2 and 6 show panel 4, and
		// every other level shows panel 2.
		if (LevelSelection.levelNo == 9) {
			activatingPanels (3);
			randIcon.StartUpdateIcon ();
		} 
		else if (LevelSelection.levelNo == 2 || LevelSelection.levelNo == 6) {

			activatingPanels (4);
		}
		else {		
			activatingPanels (2);

		}
	

		CancelInvoke ("checkTimer");


		// Elapsed time is the limit minus the time left, and a stored 0 means no record yet.
		// Example: a limit of 120 with 45 left saves 75 if the record is 0 or above 75.
		if (getLevelsProps.levelTimer - m_levelTimer < PlayerPrefs.GetFloat ("Timer" + LevelSelection.levelNo) || PlayerPrefs.GetFloat ("Timer" + LevelSelection.levelNo) == 0) {

			PlayerPrefs.SetFloat ("Timer" + LevelSelection.levelNo, getLevelsProps.levelTimer - m_levelTimer);
		}

		// Progress advances only when the highest unlocked level is finished, so replaying earlier
		// levels unlocks nothing, and it stops at level 9, the last.
		if (LevelSelection.levelNo == PlayerPrefs.GetInt ("Levels") && LevelSelection.levelNo < 9) {
			PlayerPrefs.SetInt ("Levels", PlayerPrefs.GetInt ("Levels") + 1);
		}




		// Shows the saved record, which after the check above is the best time and not necessarily
		// this run's.
		string timeMinute = Mathf.Floor(PlayerPrefs.GetFloat ("Timer" + LevelSelection.levelNo) / 60).ToString("00");
		string timeSeconds = Mathf.Floor(PlayerPrefs.GetFloat ("Timer" + LevelSelection.levelNo) % 60).ToString("00");

		txtbestTime.text = string.Format("{0:0}:{1:00}", timeMinute, timeSeconds);



		//Stars Calculation
		if (m_levelTimer < getLevelsProps.levelTimer/2 && m_levelTimer >= getLevelsProps.levelTimer/4) {
		
			Stars [0].SetActive (true);
			Stars [1].SetActive (true);
			Stars [2].SetActive (false);
		}
		else if (m_levelTimer < getLevelsProps.levelTimer/4) {

			Stars [0].SetActive (true);
			Stars [1].SetActive (false);
			Stars [2].SetActive (false);
		}
		else{
		
			Stars [0].SetActive (true);
			Stars [1].SetActive (true);
			Stars [2].SetActive (true);
		}

	}

	/// <summary>
	/// Ends the level as failed with the failure sprites, the end panel, no continue button, a
	/// zeroed best-time text and no stars.
	/// </summary>
	public void TimeUp(){

		changeLevelEndHeader (2);
		changeLevelEndStatus (1);


		// Levels 2 and 6 show panel 4 as in GameComplete; the level audio is switched off only for
		// the other levels.
		if (LevelSelection.levelNo == 2 || LevelSelection.levelNo == 6) {
			activatingPanels (4);
		} else {
			activatingPanels (2);

			instance.Audio.SetActive (false);


		}



		btnContinue.SetActive (false);
		txtbestTime.text = "00:00";

		for (int i = 0; i < Stars.Length; i++) {
			Stars [i].SetActive (false);
		}

		GameAnalytics.NewProgressionEvent (GAProgressionStatus.Fail, "Level", LevelSelection.levelNo.ToString ());

	}


	/// <summary>
	/// Shows the panel at index val and hides all others; a val outside the range hides them all.
	/// </summary>
	public void activatingPanels(int val){


		for (int i = 0; i < panels.Length; i++) {
			
			if (i == val) {
				panels [i].SetActive (true);
			} else {
				
				panels [i].SetActive (false);
			
			}
		}
	
	}


	/// <summary>
	/// Within the chosen control set, shows only the child whose index equals the "Control"
	/// preference and hides the others.
	/// </summary>
	public void changeInputType(){
	

		if (m_controlType == 0) {

			for (int i = 0; i < controlsType [0].transform.childCount; i++) {
			
				if (i == PlayerPrefs.GetInt ("Control")) {
				
					controlsType [0].transform.GetChild (i).gameObject.SetActive (true);
				
				} 
				else {
				
					controlsType [0].transform.GetChild (i).gameObject.SetActive (false);
				}
			
			}
		
		} else if (m_controlType == 1) {
		
			for (int i = 0; i < controlsType [1].transform.childCount; i++) {

				if (i == PlayerPrefs.GetInt ("Control")) {

					controlsType [1].transform.GetChild (i).gameObject.SetActive (true);

				} 
				else {

					controlsType [1].transform.GetChild (i).gameObject.SetActive (false);
				}

			}
		}
	
	}


	/// <summary>
	/// Sets the object that GameComplete and TimeUp switch off.
	/// </summary>
	public void setAudio(GameObject val){
	
		Audio = val;
	}




	/// <summary>
	/// Dispatches UI button events by name; names not listed do nothing.
	/// </summary>
	public void btnEvents(string name){
	
	
		if (name == "Home") {
			// Time.timeScale is global and outlives the scene, so it is reset to 1 before loading
			// another scene.
			Time.timeScale = 1;
			SceneManager.LoadScene ("MainMenu");

		} else if (name == "Restart") {
			Time.timeScale = 1;
			SceneManager.LoadScene ("Loading");
		} else if (name == "Pause") {
			
			// Pausing freezes time and, when sound is on, hides the first child of both the car
			// and the bike; Resume reverses both.
			Time.timeScale = 0;
			activatingPanels (1);

			
			if (PlayerPrefs.GetInt ("Sound") == 1) {
				vc.gameObject.transform.GetChild (0).gameObject.SetActive (false);
				bikeScript.gameObject.transform.GetChild (0).gameObject.SetActive (false);
			}
		}

		else if (name == "Resume") {

			Time.timeScale = 1;
			activatingPanels (0);

			if (PlayerPrefs.GetInt ("Sound") == 1) {
				vc.gameObject.transform.GetChild (0).gameObject.SetActive (true);
				bikeScript.gameObject.transform.GetChild (0).gameObject.SetActive (true);

			}
		}
		else if (name == "Next") {

			LevelSelection.levelNo++;
			SceneManager.LoadScene ("LevelSelection");
		}
		else if (name == "MoreApps") {
		if (PluginsInitialization.isPluginInitialized) {

				Application.OpenURL (ConsoliAds.Instance.MoreFunURL());

			}
		}
		else if (name == "RateUs") {
			
			Application.OpenURL (ConsoliAds.Instance.RateUsURL());

		}
		else if (name == "RateUsYes") {

			Application.OpenURL (ConsoliAds.Instance.RateUsURL());

			activatingPanels (2);
		}


		else if (name == "1") {

			Application.OpenURL ("https://store.example/app/game-one");
		}
		else if (name == "2") {

			Application.OpenURL ("https://store.example/app/game-two");
		}

		else if (name == "3") {

			Application.OpenURL ("https://store.example/app/game-three");
		}

		else if (name == "RewardVideoShowRevive" || name == "RewardVideoShowTimeUp" || name == "CrossTimeUp" || name == "CrossRevive" ) {

			
		}
		else if (name == "Unlike") {
			
			activatingPanels (3);
		}
		else if (name == "Like") {
			
			activatingPanels (3);
		}
		else if (name == "ShowRewardedVideo") {

			// Clearing isRewarded arms GiveReward for this one video; if no video is ready, the
			// level-end panel is shown and another video is requested.
			if (PluginsInitialization.isPluginInitialized) {

				if (ConsoliAds.Instance.IsRewardedVideoAvailable (5)) {
					Debug.Log ("Showing Rewarded Video");

					ConsoliAds.Instance.ShowRewardedVideo (5);
					PluginsInitialization.isRewarded = false;

				} else {
					activatingPanels (2);
					ConsoliAds.Instance.LoadRewarded (5);
				}
			}
			else {
					activatingPanels (2);

				}
		}

		else if (name == "RewardPanelCross") {
				activatingPanels (2);
			}
		else if (name == "TimeUpRewardPanelCross") {
				TimeUp ();	
			}



	}




	/// <summary>
	/// Subscribes to the ad plugin's rewarded-completion event while enabled, and OnDisable removes
	/// the handler; placement 5 is preloaded to match the checks in checkTimer and the
	/// "ShowRewardedVideo" button.
	/// </summary>
	void OnEnable(){

		if (PluginsInitialization.isPluginInitialized) {
			ConsoliAds.Instance.LoadRewarded (5);
		}
		ConsoliAds.onRewardedVideoAdCompletedEvent += GiveReward;
	}


	public void showRewardedVideo(){

		if (PluginsInitialization.isPluginInitialized) {
			Debug.Log ("Showing Rewarded Video");


		}

	}


	/// <summary>
	/// Runs on every completed rewarded video but acts once per show: the shared isRewarded flag is
	/// cleared when a video is shown and set again here, so later completion events are ignored.
	/// </summary>
	public void GiveReward(){


		if (PluginsInitialization.isRewarded == false) {
			

				VideoComplete ();
				PluginsInitialization.isRewarded = true;
			

		

		}
	}




	void OnDisable(){

		ConsoliAds.onRewardedVideoAdCompletedEvent -= GiveReward;
	}



	/// <summary>
	/// Toggles nitro on the car and shows or hides its child at index 2 to match.
	/// </summary>
	public void CarNitrus(bool val){
		vc.GetComponent<VehicleNitro> ().isNitro = val;
		vc.gameObject.transform.GetChild (2).gameObject.SetActive (val);
	}


	/// <summary>
	/// Revive reward: returns to the play panel and grants 60 more seconds, restarting the
	/// repeating timer that stopped itself when time ran out.
	/// </summary>
	public void VideoComplete(){
	
		Debug.Log ("Give me Reward");

		activatingPanels (0);
		m_levelTimer = 60;
		InvokeRepeating("checkTimer",0.1f,1);
	}


	/// <summary>
	/// Handles a finished purchase; only the product named "RemoveAds" is acted on, by recording
	/// the flag for later scenes and hiding the remove-ads object.
	/// </summary>
	public void Purchase(Sdkbox.Product name){

		if (name.name == "RemoveAds") {
			PluginsInitialization.isRemoveAds = true;
			RemoveAdsFunction ();
		}

	}


	public void RemoveAdsFunction(){
	
		RemoveAdsGameObject.SetActive  (false);
	}
}
