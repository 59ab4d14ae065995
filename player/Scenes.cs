// The engine scenes, built in code from the game's own classes: 0 the Garage menu, 1 the parking
// level, 2 the free-fly camera.
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
    /// <summary>
    /// Engine.Load runs the builder at index n, so a scene's place in this list is the number that
    /// LoadLevel and the load command take.
    /// </summary>
    public static void Register()
    {
        Engine.scenes = new System.Collections.Generic.List<(string, System.Action)> { ("Garage", Garage), ("Parking", Parking), ("FreeFly", FreeFly) };
    }

    /// <summary>
    /// The parent is set before SetActive, so an object made inactive under an active parent is
    /// inactive in the hierarchy from then on. Components added to it later get no Awake until it
    /// is activated.
    /// </summary>
    static GameObject Make(string name, GameObject parent = null, bool active = true)
    {
        GameObject go = new GameObject(name);
        if (parent)
            go.transform.parent = parent.transform;
        go.SetActive(active);
        return go;
    }

    /// <summary>
    /// The component is added last, so on an active object its Awake and OnEnable run inside
    /// AddComponent, before the caller sets any field. Its Start comes at the next Engine.Frame,
    /// after the whole builder has run.
    /// </summary>
    static T Add<T>(string name, GameObject parent = null, bool active = true) where T : Component, new()
    {
        return Make(name, parent, active).AddComponent<T>();
    }

    static void Garage()
    {
        SmoothFollow2 camera = Add<SmoothFollow2>("Main Camera");

        GameObject sound = Make("SoundManager");
        AudioSource source1 = sound.AddComponent<AudioSource>();
        AudioSource source2 = sound.AddComponent<AudioSource>();
        // SoundManager's Awake has already run by the time source1 and source2 are set below.
        SoundManager soundManager = sound.AddComponent<SoundManager>();
        soundManager.source1 = source1;
        soundManager.source2 = source2;
        // Every public AudioClip field gets a clip named after the field, so played lists and the
        // show command give readable names instead of null.
        foreach (FieldInfo field in typeof(SoundManager).GetFields())
            if (field.FieldType == typeof(AudioClip))
                field.SetValue(soundManager, new AudioClip { name = field.Name });
        soundManager.radiosounds = new[] { new AudioClip { name = "radio1" }, new AudioClip { name = "radio2" }, new AudioClip { name = "radio3" } };

        // UIMANAGER sits on an active root, so instance is set here, before any of the menu
        // scripts below is created.
        UIMANAGER ui = Add<UIMANAGER>("UIMANAGER");
        Add<AdsManager>("AdsManager");
        Add<PurchaseHandler>("PurchaseHandler");

        GameObject canvas = Make("Canvas");
        // Of the panels and dialogs under Canvas, only MainMenuPanel starts active.
        ui.splash = Make("splash", canvas, false);
        ui.MainMenuPanel = Make("MainMenuPanel", canvas);

        ui.VehicleSelectionPanel = Make("VehicleSelectionPanel", canvas, false);
        ui.cashtext = Add<Text>("cashtext", ui.VehicleSelectionPanel);
        ui.Buybtn = Make("Buybtn", ui.VehicleSelectionPanel);
        ui.vehiclelock = Make("vehiclelock", ui.VehicleSelectionPanel);
        ui.vehicleprice = Add<Text>("vehicleprice", ui.vehiclelock);
        ui.paintbtn = Make("paintbtn", ui.VehicleSelectionPanel);
        ui.SpeedBar = Add<Image>("SpeedBar", ui.VehicleSelectionPanel);
        ui.engineBar = Add<Image>("engineBar", ui.VehicleSelectionPanel);
        ui.SteerBar = Add<Image>("SteerBar", ui.VehicleSelectionPanel);
        ui.Powerbar = Add<Image>("Powerbar", ui.VehicleSelectionPanel);
        ui.getFreeCash = new[] { Make("getFreeCash", ui.VehicleSelectionPanel) };
        // These four tables each hold as many entries as there are buses made below.
        ui.vehicleprices = new[] { 0, 1000, 2000, 3000 };
        ui.SpeedBarValue = new[] { 0.3f, 0.5f, 0.7f, 0.9f };
        ui.EngineBarValue = new[] { 0.4f, 0.5f, 0.6f, 0.8f };
        ui.SteerBarValue = new[] { 0.6f, 0.5f, 0.4f, 0.7f };
        ui.PowerBarValue = new[] { 0.3f, 0.6f, 0.7f, 0.9f };

        ui.ModeSelectionPanel = Make("ModeSelectionPanel", canvas, false);
        ui.easyModeActive = Make("easyModeActive", ui.ModeSelectionPanel);
        ui.challengeModeActive = Make("challengeModeActive", ui.ModeSelectionPanel);

        ui.levelSelectionPanel = Make("levelSelectionPanel", canvas, false);
        ui.levels = new GameObject[2];
        for (int i = 0; i < ui.levels.Length; i++)
        {
            // Page i holds buttons numbered i*10+1 to i*10+10: Levels1 has Level1 to Level10, and
            // Levels2, which starts inactive, has Level11 to Level20. Each button carries its
            // number as Text, along with three stars and a lock.
            ui.levels[i] = Make("Levels" + (i + 1), ui.levelSelectionPanel, i == 0);
            for (int n = i * 10 + 1; n <= i * 10 + 10; n++)
            {
                GameObject button = Make("Level" + n, ui.levels[i]);
                Add<Text>("Text", button).text = n.ToString();
                GameObject stars = Make("stars", button);
                for (int s = 1; s <= 3; s++)
                    Make("star" + s, stars);
                Make("lock", button);
            }
        }

        ui.CarColorPanel = Make("CarColorPanel", canvas, false);
        ui.ExitDialoge = Make("ExitDialoge", canvas, false);
        ui.StoreDialoge = Make("StoreDialoge", canvas, false);
        ui.toatalCashtext = Add<Text>("toatalCashtext", ui.StoreDialoge);
        ui.UnLockAllBtn = new[] { Make("UnLockAllBtn", ui.StoreDialoge) };
        ui.UnlockAllBuses_Product_id = "unlock_all_buses";
        ui.lockDialog = Make("lockDialog", canvas, false);
        ui.lockDialogText = Add<Text>("lockDialogText", ui.lockDialog);
        ui.loading = Make("loading", canvas, false);
        ui.loadingbar = Add<Image>("loadingbar", ui.loading);
        ui.cashWaringDialoge = Make("cashWaringDialoge", canvas, false);
        ui.ConratulationDialoge = Make("ConratulationDialoge", canvas, false);
        ui.ConratulationDialoge_text = Add<Text>("ConratulationDialoge_text", ui.ConratulationDialoge);

        GameObject settings = Make("settingDialoge", canvas, false);
        ui.settingDialoge = settings;

        // Buses stand 10 apart along x, from Bus0 at 0 to Bus3 at 30. Each has a target 2 units
        // above it and an Arrow whose ArrowMesh child holds the MeshRenderer; only Bus1 gets the
        // ColorPicker.
        ui.vehicle = Make("vehicle");
        for (int i = 0; i < 4; i++)
        {
            GameObject bus = Make("Bus" + i, ui.vehicle);
            bus.transform.position = new Vector3(i * 10, 0, 0);
            Make("target", bus).transform.localPosition = new Vector3(0, 2, 0);
            Add<MeshRenderer>("ArrowMesh", Add<Helper>("Arrow", bus).gameObject);
            if (i == 1)
                Add<ColorPickerTester>("ColorPicker", bus);
        }

        // These scripts are created after every UIMANAGER field is set. Their Awake runs when they
        // are added, and their Start on the next frame.
        Add<MainMenuScipt>("MainMenu");
        // vehicleSelection gets the camera's SmoothFollow2, whose target this builder leaves
        // unset.
        Add<vehicleSelection>("VehicleSelection").camTarget = camera;
        ModeSelection modeSelection = Add<ModeSelection>("ModeSelection");
        modeSelection.levelSelection = Add<LevelSelectionScript>("LevelSelection");

        GameSettings gameSettings = Add<GameSettings>("GameSettings");
        // The sliders and toggles sit under the inactive settingDialoge. GameSettings itself is on
        // an active root, so its Awake and Start still run.
        gameSettings.soundSlider = Add<Slider>("SoundSlider", settings);
        gameSettings.soundActive = Make("soundActive", settings);
        gameSettings.soundInActive = Make("soundInActive", settings);
        gameSettings.musicSlider = Add<Slider>("MusicSlider", settings);
        gameSettings.musicActive = Make("musicActive", settings);
        gameSettings.musicInActive = Make("musicInActive", settings);
        gameSettings.tiltslider = Add<Slider>("TiltSlider", settings);
        gameSettings.Manual = Make("Manual", settings, false);
        gameSettings.Automatic = Make("Automatic", settings);
        gameSettings.graphicQualityText = Add<Text>("graphicQualityText", settings);
    }

    static void Parking()
    {
        // The bus is named from the saved CarID, so CarID 2 builds Bus2, which matches the
        // Garage's bus names.
        GameObject bus = Make("Bus" + PlayerPrefs.GetInt("CarID"));
        bus.tag = "Player";
        bus.AddComponent<Collider>();
        // Front and Back are child colliders 5 units ahead of and behind the bus along z, each
        // with its own tag.
        GameObject front = Make("Front", bus);
        front.tag = "Front";
        front.AddComponent<Collider>();
        front.transform.localPosition = new Vector3(0, 0, 5);
        GameObject back = Make("Back", bus);
        back.tag = "Back";
        back.AddComponent<Collider>();
        back.transform.localPosition = new Vector3(0, 0, -5);
        Helper arrow = Add<Helper>("Arrow", bus);
        arrow.DistanceToHide = 5;
        arrow.transform.localPosition = new Vector3(0, 4, 0);
        Add<MeshRenderer>("ArrowMesh", arrow.gameObject);

        GameObject canvas = Make("Canvas");
        GameObject managerObject = Make("ParkingManager");
        ParkingManager manager = managerObject.AddComponent<ParkingManager>();
        // TimeDown must share the object with ParkingManager, whose Start reads it with
        // GetComponent. minutes is set before that Start runs. If seconds starts at 0, startTime
        // is 120, so finishing with more than 80 s left gives 3 stars and more than 40 s gives 2.
        TimeDown timer = managerObject.AddComponent<TimeDown>();
        timer._text = Add<Text>("Timer", canvas);
        timer.minutes = 2;
        manager.levelComplete = Make("levelComplete", canvas, false);
        manager.levelFailed = Make("levelFailed", canvas, false);
        Make("TurnAroundWarning", Make("turnarround", canvas), false);

        GameObject place = Make("ParkPlace");
        place.tag = "ParkPlace";
        place.transform.position = new Vector3(0, 0, 40);
        // The four corner triggers, numbered 1 to 4 by tNum, and the front and back triggers below
        // all report to the same manager.
        for (int i = 1; i <= 4; i++)
        {
            ParkingTrigger corner = Add<ParkingTrigger>("Corner" + i, place);
            corner.tNum = i;
            corner.tManager = manager;
        }
        TriggerFrontBack frontTrigger = Add<TriggerFrontBack>("FrontTrigger", place);
        frontTrigger.manager = manager;
        frontTrigger.triggerType = TriggerType.Front;
        TriggerFrontBack backTrigger = Add<TriggerFrontBack>("BackTrigger", place);
        backTrigger.manager = manager;
        backTrigger.triggerType = TriggerType.Back;

        GameObject barrier = Make("Barrier");
        barrier.transform.position = new Vector3(0, 0, 20);
        barrier.AddComponent<ParkingBarrierAnim>();
        Make("BarrierBase", barrier);
        Animation animation = Add<Animation>("BarrierArm", barrier);
        // The state is registered under the name ParkingBarrierAnimation with a length of 1, so
        // code that looks it up by that name finds it.
        animation.states["ParkingBarrierAnimation"] = new AnimationState { length = 1 };
    }

    static void FreeFly()
    {
        Add<flyControllerScript>("FreeFlyCamera");
    }
}
