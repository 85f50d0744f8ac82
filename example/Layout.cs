// The host's scenes and Resources prefabs, laid out from the project's own classes as the Unity editor
// would hold them. Art (meshes, sprites, sounds, effects, labels) is a blank placeholder object or asset
// named after the field it fills.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using VacuumShaders.CurvedWorld;

public static class Layout
{
    public const int Levels = 22;

    static readonly Type[] Art =
    {
        typeof(GameObject), typeof(Transform), typeof(RectTransform), typeof(Text), typeof(Image), typeof(Slider), typeof(InputField),
        typeof(UILabel), typeof(UISprite), typeof(TextMesh), typeof(AudioSource), typeof(Animator), typeof(Canvas), typeof(TweenScale),
        typeof(TweenPosition), typeof(steering), typeof(Sprite), typeof(AudioClip)
    };

    static GameObject explosion;
    static CarMoveMulti[] photonCars;
    static AICarMove[] aiRacers;

    public static void RegisterAll()
    {
        explosion = Engine.RegisterPrefab("Effects/Explosion", root => { });
        photonCars = Enumerable.Range(1, 5).Select(i => Engine.RegisterPrefab("PhotonVehicles/Car" + i, PhotonCar).GetComponent<CarMoveMulti>()).ToArray();
        aiRacers = new[] { AIRacer("AIRacer1", 22), AIRacer("AIRacer2", 15) };
        Engine.RegisterScene("MenusScene", MenusScene);
        Engine.RegisterScene("GameScene", GameScene);
        Engine.RegisterScene("Classic Runner Photon MultiPlayer", PhotonScene);
        Engine.RegisterScene("PropsScene", PropsScene);
        Popups();
    }

    public static GameObject Obj(string name, GameObject parent = null, bool active = true, string tag = "Untagged", float z = 0)
    {
        GameObject go = new GameObject(name);
        go.tag = tag;
        // A null parent leaves the object at the scene root; Unity's bool test on the parent is
        // false for null.
        if (parent) go.transform.SetParent(parent.transform);
        // The position is set after parenting and is a world position, so children such as a
        // level's Booster sit at world z 30 whatever their parent's position.
        go.transform.position = new Vector3(0, 0, z);
        // Deactivation comes last, once name, tag, parent and position are set.
        go.SetActive(active);
        return go;
    }

    /// <summary>Fills every art field still empty with a blank placeholder, arrays with two.</summary>
    public static T Wire<T>(T c) where T : Component
    {
        // Only public instance fields are examined, so private or non-public serialized fields are
        // never filled.
        foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
        {
            // For an array field the element type decides whether it counts as art, so
            // GameObject[] qualifies just as GameObject does.
            Type t = f.FieldType.IsArray ? f.FieldType.GetElementType() : f.FieldType;
            object v = f.GetValue(c);
            // A field is skipped unless its type is in Art and it is empty; a destroyed Unity
            // object counts as empty, but any non-null array, even of length zero, counts as
            // filled.
            if (!Art.Contains(t) || (v != null && !(v is UnityEngine.Object o && !o))) continue;
            if (!f.FieldType.IsArray)
            {
                // The placeholder is named after the field and parented to the component's own
                // object, e.g. a Text field named timerText yields a child "timerText" holding a
                // Text.
                f.SetValue(c, Blank(t, f.Name, c.gameObject));
                continue;
            }
            // Arrays get exactly two elements named field1 and field2, which is why later code can
            // index spawnPoint[0], spawnPoint[1] and NOSparticlesTransforms[1] without checks.
            Array a = Array.CreateInstance(t, 2);
            for (int i = 0; i < 2; i++) a.SetValue(Blank(t, f.Name + (i + 1), c.gameObject), i);
            f.SetValue(c, a);
        }
        return c;
    }

    static object Blank(Type t, string name, GameObject parent)
    {
        // Sprites and clips are assets, not components, so they get no GameObject and no parent.
        if (t == typeof(Sprite)) return new Sprite { name = name };
        if (t == typeof(AudioClip)) return new AudioClip { name = name };
        // A RectTransform must be created with the object, since the plain Transform of a new
        // GameObject cannot be swapped for one afterwards.
        GameObject go = t == typeof(RectTransform) ? new GameObject(name, typeof(RectTransform)) : new GameObject(name);
        go.transform.SetParent(parent.transform);
        if (t == typeof(GameObject)) return go;
        // Both Transform and RectTransform fields receive the object's own transform rather than a
        // new component.
        if (typeof(Transform).IsAssignableFrom(t)) return go.transform;
        return go.AddComponent(t);
    }

    static GameObject Camera(string tag = "MainCamera")
    {
        // Tagged MainCamera by default and placed 10 units behind the origin.
        GameObject cam = Obj("Main Camera", tag: tag, z: -10);
        cam.AddComponent<Camera>();
        cam.AddComponent<AudioListener>();
        return cam;
    }

    /// <summary>The managers that keep themselves across scenes; laid out with the first scene only.</summary>
    static void Managers()
    {
        GameObject m = Obj("Managers");
        m.AddComponent<GameManager>();
        m.AddComponent<SubMenusManager>();
        m.AddComponent<AdsManager>();
        m.AddComponent<GAManager>();
        m.AddComponent<AudioSource>().mute = true; // the music starts muted; SoundManager unmutes it for isMusic
        // Wire fills the sound fields first, so the two renames below find clips to rename; "menu"
        // and "gameplay" are the names Program.Status prints for the music.
        Wire(m.AddComponent<SoundManager>()).isDualSound = true;
        m.GetComponent<SoundManager>().menuBGSound.name = "menu";
        m.GetComponent<SoundManager>().gamePlayBGSound.name = "gameplay";
        // The listener gets its own object; its three cross-promotion containers are Wire
        // placeholders and start hidden.
        TapdaqListener cp = Wire(Obj("TapdaqListener").AddComponent<TapdaqListener>());
        cp.CrosspromotionContainer.SetActive(false);
        cp.CrosspromotionContainerOverall.SetActive(false);
        cp.CrosspromotionContainerLevelEnd.SetActive(false);
    }

    static void MenusScene()
    {
        // The managers are laid out only when no SubMenusManager exists yet, so reopening this
        // scene does not add a second set.
        if (!UnityEngine.Object.FindObjectOfType<SubMenusManager>()) Managers();
        Camera();
        Obj("SwitchScene").AddComponent<SwitchScene>();
        GameObject menus = Obj("Menus");
        menus.AddComponent<Canvas>();
        // Wire fills SocialBtn, FreeSprite and modeunlockPopup, which the next lines rely on being
        // present.
        MainMenuEventListner main = Wire(menus.AddComponent<MainMenuEventListner>());
        main.SocialBtn.AddComponent<BoxCollider>();
        Obj("Icon", main.SocialBtn).AddComponent<UISprite>();
        main.FreeSprite.SetActive(false);
        main.modeunlockPopup.SetActive(false);
        MenuManager menuManager = Obj("MenuManager").AddComponent<MenuManager>();
        menuManager.mainMenu = Obj("MainMenu", menus);
        menuManager.modeSelectionMenu = Obj("ModeSelection", menus);
        GameObject vehicles = menuManager.vehicleSelectionMenu = Obj("VehicleSelection", menus);
        LevelSelectionMenuManager levels = Wire(vehicles.AddComponent<LevelSelectionMenuManager>());
        // Five entries named "1" to "5" under VehicleSelection, each pointing at the one
        // LevelSelectionMenuManager.
        for (int i = 1; i <= 5; i++)
            Wire(Obj(i.ToString(), vehicles).AddComponent<LevelSelectionMenuListnerNew>()).vehicleMenuManager = levels;
    }

    static void GameScene()
    {
        CameraHandler follow = Camera().AddComponent<CameraHandler>();
        GameObject play = Obj("GamePlay");
        RocketGameplayManager gameplay = play.AddComponent<RocketGameplayManager>();
        // The same LevelsManager is stored on the gameplay manager and kept locally for the HUD
        // below.
        LevelsManager levels = gameplay.levelsManagerScript = play.AddComponent<LevelsManager>();
        levels.levelSpawner = play.AddComponent<SpawnManager>();
        levels.levels = LevelObjects();
        play.AddComponent<CarRankPooler>();
        play.AddComponent<RandomizeCurveWorld>().controller = play.AddComponent<CurvedWorld_Controller>();

        // The player starts at the origin; Car puts its Body as the first child, so GetChild(0)
        // below is that Body.
        GameObject car = Car("PlayerCar", "Player", 0, 0);
        CarMove player = gameplay.playerHandler = car.AddComponent<CarMove>();
        player.fwdSpeed = 10;
        player.maxfwdSpeed = 20;
        player.CarBody = car.transform.GetChild(0);
        player._explosionEffect = explosion;
        // Wire runs after the explicit assignments, so _explosionEffect, already set, is left
        // alone and only empty art fields are filled.
        Wire(player);
        player.fireworksEffect.SetActive(false);
        player._Camera.SetActive(false);
        foreach (GameObject effect in player.SpeedEffects) effect.SetActive(false);
        follow.Target = car.transform;
        // One AI car starts 5 ahead at x 2 with speed 9, the other 5 behind at x -2 with speed 11,
        // against the player's 10.
        AICar(Car("AICar1", "OpponentCar", 2, 5), 9);
        AICar(Car("AICar2", "OpponentCar", -2, -5), 11);

        GameObject hudObject = Obj("HUD", tag: "Hud");
        hudObject.AddComponent<Canvas>();
        HUDMenuEventListner hud = gameplay.hud = hudObject.AddComponent<HUDMenuEventListner>();
        // The level label sits inside its own panel under the HUD.
        hud.LevelNumberText = Obj("LevelNumberText", Obj("LevelNumberPanel", hudObject)).AddComponent<Text>();
        hud.gameplayHandler = gameplay;
        hud.ch = follow;
        hud.levelsManager = levels;
        hud._player = car;
        // Wire returns the component it filled, so the timer placeholder it created can be hidden
        // in the same statement.
        Wire(hud).timerObject.SetActive(false);
    }

    /// <summary>The career levels, each with an obstacle (layer 8), a booster and the finish.</summary>
    static Level[] LevelObjects()
    {
        // Every root starts inactive.
        Level[] levels = new Level[Levels];
        for (int i = 0; i < Levels; i++)
        {
            GameObject root = Obj("Level" + (i + 1), active: false);
            levels[i] = root.AddComponent<Level>();
            levels[i].LevelTime = 30;
            // The reward grows by 10 a level: level 1 gives 410, level 22 gives 620.
            levels[i].levelCompleteReward = 400 + 10 * (i + 1);
            // The booster is a trigger tagged Speeder at z 30; the obstacle at z 60 is a solid
            // collider.
            Obj("Booster", root, tag: "Speeder", z: 30).AddComponent<BoxCollider>().isTrigger = true;
            GameObject obstacle = Obj("Obstacle", root, z: 60);
            obstacle.layer = 8;
            obstacle.AddComponent<BoxCollider>();
            // The finish at z 250 is a solid collider tagged LevelEnd and is also the level's
            // endLine.
            GameObject end = Obj("LevelEnd", root, tag: "LevelEnd", z: 250);
            end.AddComponent<BoxCollider>();
            levels[i].endLine = end.transform;
        }
        return levels;
    }

    static GameObject Car(string name, string tag, float x, float z)
    {
        GameObject car = Obj(name, tag: tag, z: z);
        // Obj only sets z, so the full position with x is set here.
        car.transform.position = new Vector3(x, 0, z);
        Obj("Body", car).AddComponent<MeshRenderer>();
        car.AddComponent<Rigidbody>();
        car.AddComponent<BoxCollider>();
        return car;
    }

    /// <summary>
    /// Shared by the two GameScene opponents and the two online AI prefabs; every AI car gets the
    /// explosion registered first in RegisterAll.
    /// </summary>
    static AICarMove AICar(GameObject car, float speed)
    {
        AICarMove ai = car.AddComponent<AICarMove>();
        ai.fwdSpeed = speed;
        ai.ErrorFactor = 2;
        ai.CarBody = car.transform.GetChild(0);
        ai.aiCarNames = new[] { "Racer Max", "Racer Lea", "Racer Sam" };
        ai._explosionEffect = explosion;
        return Wire(ai);
    }

    static void PhotonScene()
    {
        Camera().AddComponent<ZCameraFollow>();
        Obj("CurvedWorld").AddComponent<CurvedWorld_Controller>();
        GameObject managerObject = Obj("PhotonManager");
        // The manager's view is fixed at id 1, the id an "rpc" command names to reach it.
        managerObject.AddComponent<PhotonView>().viewID = 1;
        CarRacePhotonManager manager = managerObject.AddComponent<CarRacePhotonManager>();
        CarRacePhotonDemo demo = manager.game = Obj("PhotonDemo").AddComponent<CarRacePhotonDemo>();
        demo.selectableVehicles = photonCars;
        // Wire gives spawnPoint two placeholder transforms, placed at x -2 and x 2.
        Wire(demo).spawnPoint[0].position = new Vector3(-2, 0, 0);
        demo.spawnPoint[1].position = new Vector3(2, 0, 0);
        manager.aiCars = aiRacers;
        Wire(manager);
        // Both Wire-made tracks and the manager's other screens start hidden; the two texts are
        // hidden through their objects.
        foreach (GameObject hidden in manager.tracks.Concat(new[] { manager.backBtn, manager.tutorialImage, manager.animCam, manager.timerText.gameObject, manager.connectingText.gameObject }))
            hidden.SetActive(false);
        // Only the first of the two enemy spawn points is placed, at z 3.
        manager.enemySpawnPoints[0].position = new Vector3(0, 0, 3);
        GameObject finish = Obj("FinishLine", z: 300);
        finish.AddComponent<BoxCollider>().isTrigger = true;
        finish.AddComponent<CarRaceGameEnd>().manager = manager;
        // The CarRaceGameEnd added above is fetched again so Wire can fill its endCam, which
        // starts hidden.
        Wire(finish.GetComponent<CarRaceGameEnd>()).endCam.SetActive(false);

        // The level screens read the level through the gameplay manager; there is no career race here.
        RocketGameplayManager gameplay = Obj("GamePlay").AddComponent<RocketGameplayManager>();
        gameplay.levelsManagerScript = gameplay.gameObject.AddComponent<LevelsManager>();
        gameplay.levelsManagerScript.levels = LevelObjects();
        // The LevelsManager is disabled so it holds the level list without running.
        gameplay.levelsManagerScript.enabled = false;
    }

    static void PhotonCar(GameObject car)
    {
        // The online car is tagged Player and carries the body, physics, network view and movement
        // parts but no art fields to Wire.
        car.tag = "Player";
        Obj("Body", car).AddComponent<MeshRenderer>();
        car.AddComponent<PhotonView>();
        car.AddComponent<Rigidbody>();
        car.AddComponent<BoxCollider>();
        car.AddComponent<CarMoveMulti>();
        car.AddComponent<SmoothFollow>();
        car.AddComponent<CarRacePhotonNetwork>();
    }

    /// <summary>An AI filler of the online race; the two differ in speed (the player's car drives 20).</summary>
    static AICarMove AIRacer(string name, float speed)
    {
        // The builder passes speed through to AICar, so AICarMove ends up on the prefab's root,
        // where GetComponent below reads it.
        GameObject prefab = Engine.RegisterPrefab(name, car =>
        {
            car.tag = "OpponentCar";
            Obj("Body", car).AddComponent<MeshRenderer>();
            car.AddComponent<PhotonView>();
            car.AddComponent<Rigidbody>();
            car.AddComponent<BoxCollider>();
            AICar(car, speed);
        });
        return prefab.GetComponent<AICarMove>();
    }

    /// <summary>A scene of its own for the props of the other scenes.</summary>
    static void PropsScene()
    {
        Camera();
        GameObject rock = Obj("Asteroid", z: 20);
        rock.AddComponent<Rigidbody>();
        Asteroid asteroid = rock.AddComponent<Asteroid>();
        asteroid.dragValue = 1;
        asteroid.AngularDragValue = 0.5f;
        asteroid.downForceCoefficient = 1;
        asteroid.rotationCoefficient = 2;
        CarEffects effects = Wire(Obj("NitroCar").AddComponent<CarEffects>());
        // NOSparticles is replaced after Wire by two root objects; NOSparticlesTransforms keeps
        // Wire's two placeholders, now placed half a unit to each side and 2 behind.
        effects.NOSparticles = new[] { Obj("NOS1"), Obj("NOS2") };
        effects.NOSparticlesTransforms[0].position = new Vector3(0.5f, 0.2f, -2);
        effects.NOSparticlesTransforms[1].position = new Vector3(-0.5f, 0.2f, -2);
        BezierCurve curve = Obj("Curve").AddComponent<BezierCurve>();
        // Four points from the origin to (10, 0, 20) for the follower.
        curve.points = new[] { new Vector3(0, 0, 0), new Vector3(0, 0, 10), new Vector3(10, 0, 10), new Vector3(10, 0, 20) };
        Obj("Follower").AddComponent<CurveFollow>()._curve = curve;
        Obj("CarStand").AddComponent<RotateCarStand>();
        GameObject mud = Obj("Mud");
        mud.AddComponent<BoxCollider>().isTrigger = true;
        mud.AddComponent<SurfaceManager>().surfaceType = 2;
        GameObject player2 = Obj("Player2", tag: "Player2");
        player2.AddComponent<Rigidbody>().drag = 0.1f;
        player2.AddComponent<BoxCollider>();
        GameObject gate = Obj("Gate");
        gate.AddComponent<BoxCollider>().isTrigger = true;
        // Both gate lights start inactive.
        gate.AddComponent<ToggleGO>().objects = new[] { Obj("GateLight1", active: false), Obj("GateLight2", active: false) };
        GameObject intro = Obj("Intro");
        intro.AddComponent<Animator>();
        intro.AddComponent<StartTween>();
        GameObject marked = Obj("Marked");
        marked.transform.position = new Vector3(2, 1, 0);
        // The marker targets a fixed object at (2, 1, 0).
        Obj("Marker").AddComponent<UIToWorldSpace>().target = marked.transform;
        Obj("ScreenShot").AddComponent<ScreenShot>();
    }

    /// <summary>The Resources popups; one whose listener the game does not hold is a blank placeholder.</summary>
    public static readonly HashSet<string> PopupNames = new HashSet<string>();

    static void Popups()
    {
        Popup<LoadingMenuEventListner>("MenusNew/Loading");
        Popup<LevelSettingsMenuEventListner>("MenusNew/LevelSettings");
        // The store gets a wired RemoveBanner and five coin packs, each with a Coins and a Price
        // label as children of the store.
        Popup<StoreMenuEventListner>("MenusNew/StoreMenu", store =>
        {
            Wire(store.gameObject.AddComponent<RemoveBanner>());
            store.arrayOfCoins = Enumerable.Range(1, 5).Select(i => new CoinsDetail
            {
                PackageCoinslbl = Obj("Coins" + i, store.gameObject).AddComponent<UILabel>(),
                packageAmountlbl = Obj("Price" + i, store.gameObject).AddComponent<UILabel>()
            }).ToArray();
        });
        // Shared prefix of the sub-menu prefab paths.
        const string sub = "MenusNew/SubMenusNew/";
        Popup<LevelCompleteMenuLocalize>(sub + "LevelComplete", complete =>
        {
            foreach (GameObject hidden in new[] { complete.nextBtn, complete.homeBtn1, complete.homebtn3, complete.YouWonImage, complete.panel2 }) hidden.SetActive(false);
        });
        // Two prefabs share LevelCrashMenuLocalize, and each hides its loose image.
        Popup<LevelCrashMenuLocalize>(sub + "LevelCrashMenuNew", crash => crash.youLooseImage.SetActive(false));
        Popup<LevelCrashMenuLocalize>(sub + "GameOverMenu", crash => crash.youLooseImage.SetActive(false));
        Popup<LevelOutOfCoins>(sub + "OutOfCoins");
        Popup<OutOfTimeEventListner>(sub + "LevelOutOfTime");
        Popup<LevelEnjoyMenuEventListner>(sub + "LevelRateUs");
        Popup<PauseMenuEventListner>(sub + "PauseMenu", pause =>
        {
            PauseMenuEventListnerNew ngui = Wire(pause.gameObject.AddComponent<PauseMenuEventListnerNew>());
            foreach (GameObject button in new[] { ngui.soundBtn, ngui.touchControl, ngui.steerControl, ngui.tiltControl })
                Obj(button.name + "Icon", button).AddComponent<UISprite>();
        });
        // The buy-coins popup's root is tagged LevelBuyCoin.
        Popup<LevelBuyCoinListener>(sub + "LevelBuyCoin", buy => buy.gameObject.tag = "LevelBuyCoin");
        Popup<IAPResultHandler>(sub + "IAP_Result");
        Popup<PurchaseSuccessfullEventListner>(sub + "PurchaseSuccessful");
        // GetComponent<Transform> finds the root's own transform, so these fourteen prefabs get no
        // listener but are still listed in PopupNames.
        foreach (string blank in new[] { "ReviveMenu", "NoVideoAvailable", "DoubleCoinsReward", "FreeCoinsReward", "EpisodeLocked", "UnlockModes",
            "UnlockAllPopup", "UnlockAllLevelsPopup", "NewVehicleUnlocked", "UnlockLevelMenuNew", "VehicleUpgradeConfirmation", "ModeUnlocked",
            "NewEpisodeUnlocked", "LevelNotUnLocked" })
            Popup<Transform>(sub + blank);
    }

    static void Popup<T>(string path, Action<T> finish = null) where T : Component
    {
        // The name kept is the path after its last slash, e.g. "MenusNew/SubMenusNew/PauseMenu"
        // gives "PauseMenu"; Program.Status matches open objects against it once "(Clone)" is
        // removed.
        PopupNames.Add(path.Substring(path.LastIndexOf('/') + 1));
        Engine.RegisterPrefab(path, root =>
        {
            // A listener already on the root is reused, otherwise one is added, and Wire fills it
            // before finish runs, so finish can use the placeholders.
            T listener = Wire(root.GetComponent<T>() ?? root.AddComponent<T>());
            finish?.Invoke(listener);
        });
    }
}
