/*
 * Builds each scene's objects through the small helpers Obj and Add. Those helpers create a
 * GameObject with a RectTransform, parent it and set its active flag before any component is
 * added. The builders run from Engine.Load while Engine holds messages back, so Awake and OnEnable
 * reach the behaviours only after every field of the scene is set, in creation order. Children are
 * appended in call order, which is the order GetChild and the fields' arrays give them. Objects
 * made inactive, such as the vehicles, the finish triggers and the hidden panels, get no Awake
 * until something activates them.
 */
using System.Linq;
using EVP;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The game's scenes, built in code as their scene files would be (the files are not written): the
/// objects, their children in the order the scripts index them, and the fields the scripts read.
/// Sprites are named blanks.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// A null parent leaves a root object, the kind Engine.Load destroys on the next scene load
    /// unless it is kept.
    /// </summary>
    static GameObject Obj(string name, GameObject parent = null, bool active = true)
    {
        GameObject go = new GameObject(name, typeof(RectTransform));
        go.transform.parent = parent?.transform;
        go.SetActive(active);
        return go;
    }

    /// <summary>
    /// Each component gets a fresh object of its own named name, and the component is returned so
    /// its fields can be set.
    /// </summary>
    static T Add<T>(string name, GameObject parent = null, bool active = true) where T : Component
    {
        return Obj(name, parent, active).AddComponent<T>();
    }

    /// <summary>
    /// A sprite carries only its name, which Host.Print shows in brackets.
    /// </summary>
    static Sprite Blank(string name)
    {
        return new Sprite { name = name };
    }

    static Sprite[] Blanks(params string[] names)
    {
        return names.Select(Blank).ToArray();
    }

    static Image Picture(string name, GameObject parent, Sprite sprite = null)
    {
        Image image = Add<Image>(name, parent);
        image.sprite = sprite;
        return image;
    }

    static AudioSource Music(GameObject parent)
    {
        AudioSource music = Add<AudioSource>("Music", parent);
        music.gameObject.AddComponent<IsMute>().name = "Music";
        return music;
    }

    static RandomIconsHandling Icons(GameObject parent)
    {
        RandomIconsHandling icons = Add<RandomIconsHandling>("CrossPromotion", parent);
        icons.icon = icons.gameObject.AddComponent<Image>();
        // Three sprites, so UpdateIcon draws Random.Range(0, 3), an index from 0 to 2.
        icons.icons = Blanks("GameOneIcon", "GameTwoIcon", "GameThreeIcon");
        return icons;
    }

    public static void Consent()
    {
        UserConsent consent = Add<UserConsent>("UserConsent");
        consent.Policy = StudioPrivacyPolicy.ObroLix;
        Add<Text>("Message", consent.gameObject).text = "This game shows ads and sends analytics. Do you agree?";
        Obj("Ok", consent.gameObject);
        Obj("PrivacyPolicy", consent.gameObject);
    }

    public static void MainMenu()
    {
        MainMenu menu = Add<MainMenu>("MainMenu");
        menu.music_source = Music(menu.gameObject);
        menu.sound_source = Add<AudioSource>("Sound", menu.gameObject);
        // Index order is 0 Home, 1 Settings, 2 Exit, 3 Store, so RemoveAds sits under Home and the
        // icons under Exit.
        menu.panels = new[] { "HomePanel", "SettingsPanel", "ExitPanel", "StorePanel" }.Select(n => Obj(n, menu.gameObject)).ToArray();
        menu.btnRemoveAds = Obj("RemoveAds", menu.panels[0]);
        menu.randomIcon = Icons(menu.panels[2]);
    }

    public static void LevelSelection()
    {
        LevelSelection selection = Add<LevelSelection>("LevelSelection");
        selection.music_source = Music(selection.gameObject);
        // NoVideoPanel starts inactive and is only shown when something activates it.
        selection.panels = new[] { Obj("LevelsPanel", selection.gameObject), Obj("NoVideoPanel", selection.gameObject, false) };
        selection.levelContainer = Obj("Levels", selection.panels[0]);
        // Ten rows 160 apart going down: 0, -160, ..., -1440; for example, i = 3 gives -480.
        selection.yPos = Enumerable.Range(0, 10).Select(i => -160f * i).ToArray();
        // Index i holds the sprites of level i + 1: n_level the plain one, p_level the selected
        // one.
        selection.n_level = Enumerable.Range(1, 10).Select(i => Blank("Level" + i)).ToArray();
        selection.p_level = Enumerable.Range(1, 10).Select(i => Blank("Level" + i + "Selected")).ToArray();
        selection.bestTimeText = new Text[10];
        for (int i = 0; i < 10; i++)
        {
            // Each level picture has its children in the order BestTime, Video, Lock, so their
            // child indices are 0, 1 and 2.
            GameObject level = Picture("Level" + (i + 1), selection.levelContainer).gameObject;
            selection.bestTimeText[i] = Add<Text>("BestTime", level);
            Obj("Video", level);
            Obj("Lock", level);
        }
    }

    public static void Loading()
    {
        Add<Loading>("Loading");
        Add<Text>("Message").text = "Loading...";
    }

    static GameObject Vehicle(string name, GameObject parent)
    {
        // Vehicles start inactive under the Player tag, so their behaviours wait for activation
        // before Awake.
        GameObject vehicle = Obj(name, parent, false);
        vehicle.tag = "Player";
        vehicle.AddComponent<Collider>();
        vehicle.AddComponent<Rigidbody>();
        Add<AudioSource>("EngineAudio", vehicle);
        GameObject views = Obj("CameraPoints", vehicle);
        Obj("View1", views);
        Obj("View2", views);
        // The fourth child (index 3, after EngineAudio and CameraPoints) is an inactive NitroFlame
        // for the car or an active Rider for the bike.
        Obj(name == "Car" ? "NitroFlame" : "Rider", vehicle, name != "Car");
        // The fifth child is a collider tagged with the vehicle's own name, "Bike" or "Car".
        Add<Collider>(name + "Collider", vehicle).gameObject.tag = name;
        return vehicle;
    }

    static GameObject Controls(string name, GameObject parent)
    {
        GameObject controls = Obj(name, parent);
        // The children come in the order Buttons, Steering, Tilt.
        Obj("Buttons", controls);
        Obj("Steering", controls);
        Obj("Tilt", controls);
        return controls;
    }

    /// <summary>Scene "3": level i lasts 90 + 15 i seconds and alternates bike and car over 2 + i / 4 checkpoints.</summary>
    public static void Gameplay()
    {
        // The MainCamera tag is what Camera.main looks for; SideCam starts disabled, so its
        // LateUpdate, which needs sideCamMovePos and lookObject set, does not run until it is
        // enabled.
        GameObject camera = Obj("Main Camera");
        camera.tag = "MainCamera";
        camera.AddComponent<Camera>();
        camera.AddComponent<VehicleCameraController>();
        camera.AddComponent<SideCam>().enabled = false;

        GameManager manager = Add<GameManager>("GameManager");
        // Ten inactive Finish children, each with a Collider and a FinalTrigger, one for each
        // level design.
        for (int i = 0; i < 10; i++)
        {
            GameObject finish = Obj("Finish", manager.gameObject, false);
            finish.AddComponent<Collider>();
            finish.AddComponent<FinalTrigger>();
        }
        // Worked for i = 5: timer 90 + 75 = 165, initial vehicle 1, 2 + 5 / 4 = 3 checkpoints,
        // next vehicles (6, 7, 8) % 2 = 0, 1, 0, so the sequence alternates starting from the
        // vehicle other than the initial one.
        manager.level_designing = Enumerable.Range(0, 10).Select(i => new LevelDesigning
        {
            levelTimer = 90 + 15 * i,
            initialVehicle = i % 2,
            checkPoints = 2 + i / 4,
            nextVehicleNumber = Enumerable.Range(1, 2 + i / 4).Select(k => (i + k) % 2).ToArray()
        }).ToArray();

        manager.panelContainer = Obj("Panels");
        // Only PlayPanel (index 0) starts active; 1 Pause, 2 LevelEnd, 3 Rate, 4 Like, 5 TimeUp
        // start hidden.
        GameObject[] panels = new[] { "PlayPanel", "PausePanel", "LevelEndPanel", "RatePanel", "LikePanel", "TimeUpPanel" }
            .Select((n, i) => Obj(n, manager.panelContainer, i == 0)).ToArray();
        manager.gamePlay_txtTimer = Add<Text>("Timer", panels[0]);
        manager.gamePlay_txtCheckPoint = Add<Text>("CheckPoints", panels[0]);
        manager.BikeUI = new BikeUIClass
        {
            speedText = Add<Text>("Speed", panels[0]),
            GearText = Add<Text>("Gear", panels[0]),
            tachometerNeedle = Picture("Needle", panels[0]),
            barShiftGUI = Picture("ShiftBar", panels[0])
        };
        // Index 0 is the bike controls and 1 the car controls, matching the controlType values 0
        // and 1 set on the vehicles below.
        manager.controlsType = new[] { Controls("BikeControls", panels[0]), Controls("CarControls", panels[0]) };
        manager.mini_map = Add<bl_MiniMap>("MiniMap", panels[0]);
        manager.RemoveAdsGameObject = Obj("RemoveAds", panels[0]);

        ControlSwitch controlSwitch = Add<ControlSwitch>("ControlSwitch", panels[1]);
        // Each button sits on an Image whose sprite starts null.
        controlSwitch.Buttons = Picture("Buttons", controlSwitch.gameObject).gameObject.AddComponent<Button>();
        controlSwitch.Steering = Picture("Steering", controlSwitch.gameObject).gameObject.AddComponent<Button>();
        controlSwitch.Tilt = Picture("Tilt", controlSwitch.gameObject).gameObject.AddComponent<Button>();
        controlSwitch.ButtonsSprites = Blanks("Buttons", "ButtonsPressed");
        controlSwitch.SteeringSprites = Blanks("Steering", "SteeringPressed");
        controlSwitch.TiltSprites = Blanks("Tilt", "TiltPressed");

        // Header sprites are ordered complete, failed, time up; status sprites are ordered
        // success, fail.
        manager.levelEndHeaderSprites = Blanks("LevelComplete", "LevelFailed", "TimeUp");
        manager.levelEndStatusSprites = Blanks("Success", "Fail");
        manager.levelHeaderBar = Picture("Header", panels[2]);
        manager.levelEndStatusImage = Picture("Status", panels[2]);
        manager.Stars = new[] { Obj("Star1", panels[2]), Obj("Star2", panels[2]), Obj("Star3", panels[2]) };
        manager.txtbestTime = Add<Text>("BestTime", panels[2]);
        manager.btnContinue = Obj("Next", panels[2]);
        manager.randIcon = Icons(panels[3]);

        manager.playerVehiclesContainer = Obj("Vehicles");
        // The bike is created first, so it is child 0 of Vehicles and the car is child 1.
        GameObject bike = Vehicle("Bike", manager.playerVehiclesContainer);
        manager.bikeScript = bike.AddComponent<BikeControl>();
        manager.myRigidbody = bike.GetComponent<Rigidbody>();
        bike.AddComponent<ActivatingVehicleControl>().controlType = 0;
        GameObject car = Vehicle("Car", manager.playerVehiclesContainer);
        manager.vc = car.AddComponent<VehicleController>();
        car.AddComponent<VehicleNitro>();
        car.AddComponent<ActivatingVehicleControl>().controlType = 1;

        manager.RampTruckContainer = Obj("RampTrucks");
        // Four trucks at z = 300, 600, 900 and 1200, each with six part children ahead of the
        // CheckPoint, which is child 6.
        for (int i = 0; i < 4; i++)
        {
            GameObject truck = Obj("RampTruck", manager.RampTruckContainer);
            truck.transform.position = new Vector3(0, 0, 300 * (i + 1));
            foreach (string part in new[] { "Cab", "Trailer", "Ramp", "Wheels", "Lights", "Body" })
                Obj(part, truck);
            CheckPoint checkPoint = Add<CheckPoint>("CheckPoint", truck);
            checkPoint.gameObject.AddComponent<Collider>();
            // For the first truck this gives (20, 5, 300).
            Obj("SideCamSpot", checkPoint.gameObject).transform.position = truck.transform.position + new Vector3(20, 5, 0);
            Obj("Effect", checkPoint.gameObject);
        }

        manager.initVehiclePosContainer = Obj("SpawnPoints");
        // Spawn points lie along x at 0, 100, ..., 900, one for each level.
        for (int i = 0; i < 10; i++)
            Obj("Spawn" + i, manager.initVehiclePosContainer).transform.position = new Vector3(100 * i, 0, 0);

        // Change is a root with a Collider; its SideCamSpot is left at the origin.
        Change change = Add<Change>("Change");
        change.gameObject.AddComponent<Collider>();
        Obj("SideCamSpot", change.gameObject);
        change.Bike = bike;
        change.Car = car;
    }
}
