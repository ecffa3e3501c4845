/*
 * Plays each job of the game end to end through the host. Every test starts from the fresh state
 * that Play's constructor builds and drives the scenes with Do command strings. It then checks
 * scene objects, saved PlayerPrefs, static flags and the text the game printed to output. Most
 * tests enter play through Level, which consents, waits out the start delay and opens a level, so
 * each command order follows a player's path from consent to menu, selection and play. Children
 * reads which child objects are switched on, and several tests use it to check which control set,
 * lock or overlay is shown.
 */
using System.Linq;
using System.Text.RegularExpressions;
using EVP;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>One test for each job in the game, played through the host's scenes.</summary>
public class Jobs : Play
{
    [Fact]
    public void ConsentIsAskedOnceThenTheMenuFollows()
    {
        // A fresh start with no saved consent must show the consent prompt before anything else.
        Assert.NotNull(Find("UserConsent"));
        // The scene must still be 0 at 4.9 seconds, so the move to the menu waits about five
        // seconds after Ok; the next 0.2 seconds cross that point.
        Do("PrivacyPolicy", "Ok", "wait 4.9");
        Assert.Contains("OpenURL http://www.obrolix.example/privacypolicy.html", output.ToString());
        Assert.Equal(1, PlayerPrefs.GetInt("UserConsent"));
        Assert.True(PluginsInitialization.isPluginInitialized);
        Assert.Equal(0, Application.loadedLevel);
        Do("wait 0.2");
        Assert.Equal(1, Application.loadedLevel);

        // PlayerPrefs are not cleared here, so the second Host.Start runs with consent already
        // saved. Clearing the plugin flag shows that the start initializes plugins again without
        // asking.
        PluginsInitialization.isPluginInitialized = false;
        Host.Start();
        Assert.Null(Find("UserConsent"));
        Do("wait 5.1");
        Assert.Equal(1, Application.loadedLevel);
        Assert.True(PluginsInitialization.isPluginInitialized);
        // Analytics initialization is printed once per start, so two starts give two matches.
        Assert.Equal(2, Regex.Matches(output.ToString(), "GameAnalytics initialized").Count);
    }

    [Fact]
    public void MainMenuOpensPanelsLinksAndPlayAndQuits()
    {
        // The Settings and Store presses together check that opening one panel closes the other.
        Do("Ok", "wait 5", "btnEvents Settings");
        Assert.NotNull(Find("SettingsPanel"));
        Do("btnEvents Store");
        Assert.Null(Find("SettingsPanel"));
        Assert.NotNull(Find("StorePanel"));
        // The short wait lets the exit panel load its cross-promotion sprite before it is checked.
        Do("btnEvents Exit", "wait 0.1");
        Assert.NotNull(Get<Image>("CrossPromotion").sprite);
        Do("btnEvents Home");
        Assert.NotNull(Find("HomePanel"));
        // Each press must print its own OpenURL line. The loop checks every one in the accumulated
        // output.
        Do("btnEvents RateUs", "btnEvents MoreApps", "btnEvents 1", "btnEvents 2", "btnEvents 3");
        foreach (string url in new[] { "/rate", "/more-apps", "/app/game-one", "/app/game-two", "/app/game-three" })
            Assert.Contains("OpenURL https://store.example" + url, output.ToString());
        Do("btnEvents Play");
        Assert.Equal(2, Application.loadedLevel);
        // Back followed by Yes is one quit route. Engine.quit is cleared afterwards, so ExitExit
        // is checked on its own.
        Do("btnBack", "btnEvents Yes");
        Assert.True(Engine.quit);
        Engine.quit = false;
        Do("btnEvents ExitExit");
        Assert.True(Engine.quit);
    }

    [Fact]
    public void MenuSettingsAreSavedAndFollowedInPlay()
    {
        // The saved Control values are 2 for Tilt, 0 for Buttons and 1 for Steering; later tests
        // set 1 to get the steering wheel.
        Do("Ok", "wait 5", "btnEvents Settings", "btnEvents Tilt");
        Assert.Equal(2, PlayerPrefs.GetInt("Control"));
        Do("btnEvents Buttons");
        Assert.Equal(0, PlayerPrefs.GetInt("Control"));
        Do("btnEvents Steering", "btnEvents Sound", "btnEvents Music");
        Assert.Equal((1, 1, 1), (PlayerPrefs.GetInt("Control"), PlayerPrefs.GetInt("Sound"), PlayerPrefs.GetInt("Music")));
        Assert.False(Get<AudioSource>("Sound").mute);
        Assert.False(Get<AudioSource>("Music").mute);
        // A second Music press turns the saved value back to 0 and mutes the source, so each press
        // toggles it.
        Do("btnEvents Music");
        Assert.Equal(0, PlayerPrefs.GetInt("Music"));
        Assert.True(Get<AudioSource>("Music").mute);
        // Music must stay unmuted after moving to level selection, so the saved setting carries
        // across scenes.
        Do("btnEvents Music", "btnEvents Play");
        Assert.False(Get<AudioSource>("Music").mute);
        Do("btnSelect");
        Assert.NotNull(Find("EngineAudio"));
        // With Control 1 saved, only the middle child of the first control set is active, the one
        // the Steering press selected.
        Assert.Equal(new[] { false, true, false }, Children(GameManager.instance.controlsType[0]));
    }

    /// <summary>
    /// Returns activeSelf for each direct child in order. Because activeSelf is used, a child
    /// reports its own flag even when its parent is inactive.
    /// </summary>
    static bool[] Children(GameObject parent)
    {
        return Enumerable.Range(0, parent.transform.childCount).Select(i => parent.transform.GetChild(i).gameObject.activeSelf).ToArray();
    }

    [Fact]
    public void LevelSelectionShowsProgressAndUnlocksByVideo()
    {
        Do("Ok", "wait 5");
        // Levels holds the highest unlocked index. Timer0 holds level 0's best time in seconds,
        // and 75 seconds shows as 01:15.
        PlayerPrefs.SetInt("Levels", 1);
        PlayerPrefs.SetFloat("Timer0", 75);
        Do("btnEvents Play");
        Transform levels = Find("Levels").transform;
        // The highest unlocked level, index 1, is preselected.
        Assert.Equal("Level2Selected", levels.GetChild(1).GetComponent<Image>().sprite.name);
        Assert.Equal("01:15", levels.GetChild(0).GetChild(0).GetComponent<Text>().text);
        // Skip(1) drops each level's first child and leaves two overlay flags. The expected pairs
        // are none for the unlocked level, the first overlay for the next level (unlockable by
        // video) and the second for the one after.
        Assert.Equal(new[] { false, false }, Children(levels.GetChild(1).gameObject).Skip(1));
        Assert.Equal(new[] { true, false }, Children(levels.GetChild(2).gameObject).Skip(1));
        Assert.Equal(new[] { false, true }, Children(levels.GetChild(3).gameObject).Skip(1));
        // Pressing 5, a level above the highest unlocked one, must not change the choice, so
        // levelNo stays 0.
        Do("btnLevelEvent 0", "btnLevelEvent 5");
        Assert.Equal(0, LevelSelection.levelNo);
        Assert.Equal("Level1Selected", levels.GetChild(0).GetComponent<Image>().sprite.name);
        Assert.Null(Find("NoVideoPanel"));
        // Pressing the next locked level plays a video that unlocks it: Levels becomes 2 and the
        // overlay pattern moves one level along.
        Do("btnLevelEvent 2", "wait 0.1");
        Assert.Equal(2, PlayerPrefs.GetInt("Levels"));
        Assert.Equal(new[] { false, false }, Children(levels.GetChild(2).gameObject).Skip(1));
        Assert.Equal(new[] { true, false }, Children(levels.GetChild(3).gameObject).Skip(1));
        // Another unlock by video is not offered here, and the no-video panel appears instead.
        Do("btnLevelEvent 3");
        Assert.NotNull(Find("NoVideoPanel"));
        Do("btnLevelEvent 2", "btnSelect");
        // Selecting prints the loading line for scene 3 and ends in scene 4, the level scene, with
        // analytics told which level started.
        Assert.Contains("Scene 3: Loading", output.ToString());
        Assert.Equal(4, Application.loadedLevel);
        Assert.Contains("GameAnalytics Start Level 2", output.ToString());
    }

    [Fact]
    public void LevelStartsWithItsTimerCheckpointsAndFirstVehicle()
    {
        GameManager manager = Level(1);
        // Level 1's timer starts at 104 seconds, shown as 01:44.
        Assert.Equal("01:44", Get<Text>("Timer").text);
        Assert.Equal("0 / 2", Get<Text>("CheckPoints").text);
        // Only the first two ramp trucks are switched on for level 1.
        Assert.Equal(new[] { true, true, false, false }, Children(Find("RampTrucks")));
        GameObject car = Find("Car");
        // Level 1 starts with the car at its spawn point and no bike. The minimap and camera must
        // both follow that car.
        Assert.Null(Find("Bike"));
        Assert.Equal(Find("Spawn1").transform.position, car.transform.position);
        Assert.Null(Find("BikeControls"));
        Assert.Equal(new[] { true, false, false }, Children(Find("CarControls")));
        Assert.Same(car, manager.mini_map.m_Target);
        Assert.Same(car.transform, Camera.main.GetComponent<VehicleCameraController>().target);
        // No engine audio plays here, because this level is opened without any Sound press.
        Assert.Null(Find("EngineAudio"));
        Assert.Contains("GameAnalytics Start Level 1", output.ToString());
    }

    [Fact]
    public void TimerCountsDownThenOffersAVideoOrFails()
    {
        Level(0);
        // After 3.5 seconds the display reads 01:26, that is 86 whole seconds.
        Do("wait 3.5");
        Assert.Equal("01:26", Get<Text>("Timer").text);
        // The further 87 seconds run the clock out and show the time-up panel.
        Do("wait 87");
        Assert.NotNull(Find("TimeUpPanel"));
        // A rewarded video puts 60 seconds back. One second later the display reads 00:59.
        Do("btnEvents ShowRewardedVideo", "wait 1");
        Assert.NotNull(Find("PlayPanel"));
        Assert.Equal("00:59", Get<Text>("Timer").text);
        // When the extra time also runs out, the result is a time-up failure with no stars and a
        // fail event.
        Do("wait 60");
        Assert.NotNull(Find("LevelEndPanel"));
        Assert.Equal(("TimeUp", "Fail"), (Get<Image>("Header").sprite.name, Get<Image>("Status").sprite.name));
        Assert.Null(Find("Star1"));
        Assert.Contains("GameAnalytics Fail Level 0", output.ToString());
    }

    [Fact]
    public void CheckpointSwapsTheVehicleInPlaceAndCounts()
    {
        Level(0);
        GameObject bike = Find("Bike");
        // The bike's position and speed are set before the checkpoint, so the test can see that
        // the car takes over both.
        bike.transform.position = new Vector3(5, 0, 40);
        bike.GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 20);
        // The bike entering, then the player entering and leaving after 3.1 seconds, is the
        // sequence that triggers the swap. The 0.5 second wait falls inside the side camera's
        // display time.
        Do("enter CheckPoint Bike", "wait 3.1", "enter CheckPoint Player", "exit CheckPoint Player", "wait 0.5");
        GameObject car = Find("Car");
        Assert.False(bike.activeSelf);
        Assert.Equal(bike.transform.position, car.transform.position);
        Assert.Equal(20, car.GetComponent<Rigidbody>().velocity.z);
        Assert.True(Camera.main.GetComponent<SideCam>().enabled);
        // The side camera is switched off again within about one second of the swap.
        Do("wait 0.5");
        Assert.False(Camera.main.GetComponent<SideCam>().enabled);
        Assert.Equal("1 / 2", Get<Text>("CheckPoints").text);
        // After the first pass the checkpoint's vehicles trade places, so the next pass swaps the
        // car back to the bike.
        Assert.Same(car, Get<CheckPoint>("CheckPoint").initialVehicle);
        Assert.Same(bike, Get<CheckPoint>("CheckPoint").nextVehicle);
        Do("enter CheckPoint Player", "exit CheckPoint Player", "wait 1");
        Assert.True(bike.activeSelf);
        Assert.False(car.activeSelf);
        Assert.Equal("2 / 2", Get<Text>("CheckPoints").text);
        // Passing the second checkpoint of this two-checkpoint level brings out the finish.
        Assert.NotNull(Find("Finish"));
    }

    [Fact]
    public void ChangeTriggerSwapsBikeAndCarThenWaits()
    {
        Level(0);
        GameObject bike = Find("Bike");
        bike.transform.position = new Vector3(3, 0, 50);
        // The car must appear where the bike was, with the car controls.
        Do("enter Change Bike");
        GameObject car = Find("Car");
        Assert.False(bike.activeSelf);
        Assert.Equal(bike.transform.position, car.transform.position);
        Assert.NotNull(Find("CarControls"));
        // An immediate second entry changes nothing, so the trigger ignores repeats for a while.
        Do("enter Change Car");
        Assert.True(car.activeSelf);
        car.transform.position = new Vector3(7, 0, 90);
        // After 3.1 seconds the same entry swaps back, and the bike takes the car's new position.
        Do("wait 3.1", "enter Change Car");
        Assert.True(bike.activeSelf);
        Assert.Equal(car.transform.position, bike.transform.position);
        Assert.False(car.activeSelf);
    }

    [Fact]
    public void FinishCompletesTheLevel()
    {
        Level(0);
        // The 10.5 seconds waited plus the two one-second waits inside Finish are saved as a best
        // time of 13, shown as 00:13.
        Do("wait 10.5");
        Finish();
        Assert.NotNull(Find("LevelEndPanel"));
        Assert.Equal(("LevelComplete", "Success"), (Get<Image>("Header").sprite.name, Get<Image>("Status").sprite.name));
        Assert.Equal(13, PlayerPrefs.GetFloat("Timer0"));
        Assert.Equal("00:13", Get<Text>("BestTime").text);
        // Completing level 0 unlocks level 1 and awards three stars.
        Assert.Equal(1, PlayerPrefs.GetInt("Levels"));
        Assert.NotNull(Find("Star3"));
        Assert.Contains("GameAnalytics Complete Level 0", output.ToString());
    }

    [Fact]
    public void InLevelButtonsPauseLinkAndLeave()
    {
        // Sound is pressed on the menu before play, and the two-second wait runs while paused.
        Do("Ok", "wait 5", "btnEvents Sound", "btnEvents Play", "btnSelect", "btnEvents Pause", "wait 2");
        // With the time scale at 0 the level timer stays at 01:29 through the pause, and engine
        // audio is stopped until Resume.
        Assert.Equal(0, Time.timeScale);
        Assert.Equal("01:29", GameManager.instance.gamePlay_txtTimer.text);
        Assert.NotNull(Find("PausePanel"));
        Assert.Null(Find("EngineAudio"));
        Do("btnEvents Resume");
        Assert.NotNull(Find("PlayPanel"));
        Assert.NotNull(Find("EngineAudio"));
        Do("btnEvents Like");
        Assert.NotNull(Find("RatePanel"));
        // The cross buttons of the reward panels lead to the level end panel, with the time-up
        // header.
        Do("btnEvents RewardPanelCross");
        Assert.NotNull(Find("LevelEndPanel"));
        Do("btnEvents TimeUpRewardPanelCross");
        Assert.Equal("TimeUp", Get<Image>("Header").sprite.name);
        Do("btnEvents RateUs", "btnEvents MoreApps", "btnEvents 3");
        foreach (string url in new[] { "/rate", "/more-apps", "/app/game-three" })
            Assert.Contains("OpenURL https://store.example" + url, output.ToString());
        GameManager manager = GameManager.instance;
        // Restart reloads the level scene, and a new GameManager instance replaces the old one.
        Do("btnEvents Restart");
        Assert.Equal(4, Application.loadedLevel);
        Assert.NotSame(manager, GameManager.instance);
        // Next goes back to level selection (scene 2), and Home goes back to the menu (scene 1).
        Do("btnEvents Next");
        Assert.Equal(2, Application.loadedLevel);
        Do("btnSelect", "btnEvents Home");
        Assert.Equal(1, Application.loadedLevel);
    }

    [Fact]
    public void CameraButtonCyclesViews()
    {
        Level(0);
        VehicleCameraController camera = Camera.main.GetComponent<VehicleCameraController>();
        Transform views = Find("CameraPoints").transform;
        // Each press advances one view: first fixed point 0, then fixed point 1, then back to
        // smooth follow.
        Do("btnCamChange");
        Assert.Equal(VehicleCameraController.Mode.Fixed, camera.mode);
        Assert.Same(views.GetChild(0), camera.targetFixedPosition);
        Do("btnCamChange");
        Assert.Same(views.GetChild(1), camera.targetFixedPosition);
        Do("btnCamChange");
        Assert.Equal(VehicleCameraController.Mode.SmoothFollow, camera.mode);
    }

    [Fact]
    public void BikeDrivesResetsOnceInTwoSecondsAndShowsItsHud()
    {
        // Control 1 selects the steering wheel, so a wheel angle of 100 gives a bike steer of 100
        // / 200 = 0.5.
        PlayerPrefs.SetInt("Control", 1);
        GameManager manager = Level(0);
        BikeControl bike = manager.bikeScript;
        Do("BikeAccelForward 1", "BikeAccelBack 0.5", "BikeSteer -1", "BikeHandBrake true", "BikeShift true", "wheel 100");
        Assert.Equal((1f, 0.5f, -1f, true, true, 0.5f), (bike.accelFwd, bike.accelBack, bike.steerAmount, bike.brake, bike.shift, bike.steer));
        // Speed 42.7 must show as 42, truncated. powerShift 50 must give a shift bar scale of 0.5.
        bike.speed = 42.7f;
        bike.currentGear = 3;
        bike.motorRPM = 5300;
        bike.powerShift = 50;
        Do("wait 0.1");
        Assert.Equal(("42", "3"), (manager.BikeUI.speedText.text, manager.BikeUI.GearText.text));
        Assert.Equal(-90, manager.BikeUI.tachometerNeedle.rectTransform.eulerAngles.z);
        Assert.Equal(0.5f, manager.BikeUI.barShiftGUI.rectTransform.localScale.x);
        // A tilted bike is set upright on its heading by RestBike, keeping the yaw of 90.
        bike.transform.rotation = Quaternion.Euler(40, 90, 70);
        Do("RestBike");
        Assert.Equal(new Vector3(0, 90, 0), bike.transform.eulerAngles);
        // Further presses are timed at 1.5 and then another 0.6 seconds. The test expects a
        // vertical velocity of 500000 after the first and 1000000 after the next.
        Do("RestBike", "wait 1.5", "RestBike");
        Assert.Equal(500000, manager.myRigidbody.velocity.y);
        Do("wait 0.6", "RestBike");
        Assert.Equal(1000000, manager.myRigidbody.velocity.y);
    }

    [Fact]
    public void CarDrivesUsesNitroAndResets()
    {
        GameManager manager = Level(1);
        // With the default control value the car follows the button inputs directly.
        Do("carAccel 1", "carSteer -0.5");
        Assert.Equal((1f, -0.5f), (manager.vc.throttleInput, manager.vc.steerInput));
        PlayerPrefs.SetInt("Control", 1);
        // With Control switched to 1 mid-level, a wheel angle of -50 gives -50 / 200 = -0.25 of
        // steer.
        Do("wheel -50");
        Assert.Equal(-0.25f, manager.vc.steerInput);
        // The nitro flag and the flame object both follow the nitro button, on and off.
        Do("CarNitrus true");
        Assert.True(manager.vc.GetComponent<VehicleNitro>().isNitro);
        Assert.NotNull(Find("NitroFlame"));
        Do("CarNitrus false");
        Assert.Null(Find("NitroFlame"));
        // RestCar calls ResetVehicle: the car keeps its 90 degree heading, loses its tilt and
        // stops.
        manager.vc.transform.rotation = Quaternion.Euler(20, 90, 5);
        manager.vc.GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 30);
        Do("RestCar");
        Assert.Equal(new Vector3(0, 90, 0), manager.vc.transform.eulerAngles);
        Assert.Equal(Vector3.zero, manager.vc.GetComponent<Rigidbody>().velocity);
    }

    [Fact]
    public void ControlSwitchInPlayShowsSavesAndSwitchesTheControls()
    {
        Level(0);
        Do("btnEvents Pause");
        ControlSwitch controls = Get<ControlSwitch>("ControlSwitch");
        // With no saved control the Buttons option is shown pressed. Choosing 1 must move the
        // pressed look to Steering, save it and switch on the steering controls.
        Assert.Equal("ButtonsPressed", controls.Buttons.GetComponent<Image>().sprite.name);
        Do("OnClickFunction 1");
        Assert.Equal(new[] { "Buttons", "SteeringPressed", "Tilt" }, new[] { controls.Buttons, controls.Steering, controls.Tilt }.Select(b => b.GetComponent<Image>().sprite.name));
        Assert.Equal(1, PlayerPrefs.GetInt("Control"));
        Assert.Equal(new[] { false, true, false }, Children(GameManager.instance.controlsType[0]));
    }

    [Fact]
    public void RemoveAdsPurchaseHidesTheButtonInLevelAndMenu()
    {
        Level(0);
        Assert.NotNull(Find("RemoveAds"));
        // The purchase must remove the button at once and keep it hidden in the menu and in a
        // level loaded afterwards.
        GameManager.instance.Purchase(new Sdkbox.Product { name = "RemoveAds" });
        Assert.Null(Find("RemoveAds"));
        Do("btnEvents Home");
        Assert.Null(Find("RemoveAds"));
        Do("btnEvents Play", "btnSelect");
        Assert.Null(Find("RemoveAds"));
    }
}
