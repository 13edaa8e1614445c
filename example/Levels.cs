// The engine's part of the game: what the scenes and prefabs would hold, with their inspector values.
using System;
using System.IO;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Each level is registered under both its build index and its name, so Application.LoadLevel(0)
/// and a load by the string Title reach the same builder; Program loads index 0 first.
/// </summary>
public static class Levels
{
    public const string Title = "Title", Map = "Map", PlanetSurface = "PlanetSurface";

    public static void Register()
    {
        Engine.Level(0, Title, BuildTitle);
        Engine.Level(1, Map, BuildMap);
        Engine.Level(2, PlanetSurface, BuildPlanetSurface);
    }

    /// <summary>
    /// The path is resolved against AppContext.BaseDirectory, so the BootTexts and Stories folders
    /// must sit beside the built program; a missing file makes File.ReadAllText throw while the
    /// level is being built.
    /// </summary>
    static TextAsset Data(string file)
    {
        return new TextAsset(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, file)));
    }

    static GameObject Make(string name, Transform parent)
    {
        GameObject go = new GameObject(name);
        go.transform.parent = parent;
        return go;
    }

    /// <summary>
    /// Every level builder runs inside Engine.Build, which holds Awake until the builder returns,
    /// so the fields assigned after these AddComponent calls are already set when Awake runs.
    /// </summary>
    static T Make<T>(string name, Transform parent) where T : Component
    {
        return Make(name, parent).AddComponent<T>();
    }

    /// <summary>
    /// The button stores only a method name on target and an optional int; EventBox uses the int to
    /// tell its four option buttons apart.
    /// </summary>
    static Button MakeButton(string name, Transform parent, MonoBehaviour target, string method, int? argument = null)
    {
        Button button = Make<Button>(name, parent);
        button.target = target;
        button.method = method;
        button.argument = argument;
        return button;
    }

    static Slider MakeSlider(string name, Transform parent)
    {
        Slider slider = Make<Slider>(name, parent);
        // A slider starts full, at 1.
        slider.value = 1;
        return slider;
    }

    static void BuildTitle()
    {
        GameObject title = Make("Title", null);
        title.AddComponent<AudioSource>();
        TitleBootSeq boot = title.AddComponent<TitleBootSeq>();
        boot.BootSeq1 = Data("BootTexts/BootSeq1.txt");
        // This stage takes two texts as an array, unlike the single assets of the other stages.
        boot.BootSeq2 = new TextAsset[] { Data("BootTexts/BootSeq2a.txt"), Data("BootTexts/BootSeq2b.txt") };
        boot.BootSeq3 = Data("BootTexts/BootSeq3.txt");
        boot.BootSeq4 = Data("BootTexts/BootSeq4.txt");
        boot.BootSeq5 = Data("BootTexts/BootSeq5.txt");
        boot.TextBox = Make<Text>("TextBox", title.transform);
        boot.BootImage = Make<Image>("BootImage", title.transform);
        // These are blank placeholder assets: nothing is drawn or played.
        boot.typing = new AudioClip();
        boot.bgSprite = new Sprite();
        boot.titleSprite = new Sprite();
        boot.osSprite = new Sprite();
    }

    static void BuildMap()
    {
        // Everything visible on the map hangs under this root, which the manager also receives as
        // mainScene.
        Transform main = Make("MainScene", null).transform;
        GameObject cameraObject = Make("Main Camera", main);
        // The MainCamera tag makes this camera Camera.main, which Engine.Mouse uses to turn the
        // pointer into world coordinates.
        cameraObject.tag = "MainCamera";
        // At z -10 the camera sits in front of objects at z 0, since it looks along +z.
        cameraObject.transform.position = new Vector3(0, 0, -10);
        Camera camera = cameraObject.AddComponent<Camera>();
        // orthographicSize is half the view height in world units: with the camera at y 0, a
        // pointer at the top edge (viewport y 1) maps to 0 + (1*2-1)*100 = 100, and one at the
        // bottom maps to -100.
        camera.orthographicSize = 100;
        cameraObject.AddComponent<CameraPan>();

        GameObject player = Make("player", main);
        player.tag = "Player";
        player.AddComponent<PlayerState>();
        // Engine.Physics only tests pairs where one side has a Rigidbody and at least one side is
        // a trigger, so this trigger box plus body is what lets the player receive OnTriggerEnter
        // and OnTriggerStay with tiles and stars.
        player.AddComponent<BoxCollider>().isTrigger = true;
        player.AddComponent<Rigidbody>().useGravity = false;
        Make<CursorScript>("Cursor", main);

        GameObject managerObject = Make("GameManager", null);
        GameManager manager = managerObject.AddComponent<GameManager>();
        MapGenerator generator = managerObject.AddComponent<MapGenerator>();
        EventGenerator events = managerObject.AddComponent<EventGenerator>();
        manager.energyDecreaseOnMove = 4;
        // The same object fills both the player and mainPlayer fields.
        manager.player = manager.mainPlayer = player;
        // The manager keeps the GameObjects rather than the Slider and Text components, so it has
        // to look the components up itself.
        manager.energySlider = MakeSlider("EnergyBar", main).gameObject;
        manager.hullSlider = MakeSlider("HullBar", main).gameObject;
        manager.energyText = Make("EnergyText", main);
        manager.energyText.AddComponent<Text>();
        manager.hullText = Make("HullText", main);
        manager.hullText.AddComponent<Text>();
        manager.DateLabel = Make<Text>("DateLabel", main);
        manager.Scan = Make<Text>("Scan", main);
        // These buttons call the named GameManager method when clicked.
        manager.VisitPlanetButton = MakeButton("VisitPlanetButton", main, manager, "VisitPlanet").gameObject;
        manager.EndGameButton = MakeButton("EndGameButton", main, manager, "EndGame").gameObject;
        // Engine.Click only considers buttons on active objects, so this button cannot be pressed
        // until something activates it.
        manager.EndGameButton.SetActive(false);
        manager.spaceBGAudio = Make("SpaceAudio", main);
        manager.spaceBGAudio.AddComponent<AudioSource>();
        manager.mainScene = main.gameObject;
        manager.mainCamera = camera;
        manager.Planet = new Texture();
        manager.PlanetHabitable = new Texture();
        manager.defaultSkybox = new Material();
        // Each of these helpers marks its hierarchy as a prefab: it stays out of the scene and is
        // never awoken, and only copies made from it come to life.
        manager.jumpOverlay = JumpOverlay();
        manager.endGamePrefab = EndScreen();

        generator.TileGrid = Tile();
        generator.Star = Star();
        generator.Cam = camera;
        generator.Name1.AddRange(new string[] { "Alpha", "Beta", "Gamma" });
        // The event prefab is built inside the same held build, so its handler fields are wired
        // before anything could copy it.
        events.EventPrefab = EventBox();

        GameObject eventSystem = Make("EventSystem", null);
        eventSystem.AddComponent<EventSystem>();
        // The three stories are read from disk once, when the Map level is built.
        EventDatabase database = eventSystem.AddComponent<EventDatabase>();
        database.SpaceAsset = Data("Stories/Space.twee");
        database.PlanetAsset = Data("Stories/Planet.twee");
        database.StarAsset = Data("Stories/Star.twee");

        GameObject sound = Make("SoundManager", null);
        sound.AddComponent<AudioSource>();
        sound.AddComponent<SoundManager>().audioSounds.Add(new AudioClip());
    }

    static void BuildPlanetSurface()
    {
        // One root holds both the drone logic and its UI. The drone itself is a child object
        // carrying the controller, camera and listener.
        GameObject scene = Make("PlanetScene", null);
        PlanetPlayer planetPlayer = scene.AddComponent<PlanetPlayer>();
        UIPlanetPlayer ui = scene.AddComponent<UIPlanetPlayer>();
        planetPlayer.mouseLock = scene.AddComponent<LockMouse>();
        planetPlayer.skyBox = new Material();
        GameObject drone = Make("Drone", scene.transform);
        planetPlayer.self = drone;
        planetPlayer.playerController = drone.AddComponent<CharacterController>();
        planetPlayer.playerCamPlanet = drone.AddComponent<Camera>();
        planetPlayer.planetListener = drone.AddComponent<AudioListener>();
        planetPlayer.energyBar = MakeSlider("DroneEnergyBar", scene.transform);
        planetPlayer.energyLabel = Make<Text>("DroneLabel", scene.transform);
        // One Text serves as both the drone's date bar and the UI's date line, so a write from
        // either component shows in the same place.
        planetPlayer.dateBarPlanet = ui.DateText = Make<Text>("PlanetDate", scene.transform);
        ui.RightText = Make<Text>("RightText", scene.transform);
        ui.MiddleText = Make<Text>("MiddleText", scene.transform);
        ui.RightTextString = "SURFACE SCAN" + Environment.NewLine + "AIR: THIN" + Environment.NewLine + "GROUND: ROCK";
        // The button is created with no target and then pointed at a PlanetButtonHandoff on its
        // own object, because that component can only be added once the button's object exists.
        Button leave = MakeButton("Leave", scene.transform, null, "Leave");
        leave.target = leave.gameObject.AddComponent<PlanetButtonHandoff>();
    }

    /// <summary>
    /// A tile is an invisible 10 by 10 cell: the renderer is off but keeps its bounds. Its 10-unit
    /// cube trigger catches both the pointer and the player.
    /// </summary>
    static GameObject Tile()
    {
        GameObject tile = Make("Tile", null);
        tile.AddComponent<WaypointSelect>();
        MeshRenderer renderer = tile.AddComponent<MeshRenderer>();
        renderer.enabled = false;
        renderer.bounds = new Bounds(Vector3.zero, new Vector3(10, 0, 10));
        BoxCollider box = tile.AddComponent<BoxCollider>();
        box.isTrigger = true;
        box.size = new Vector3(10, 10, 10);
        Engine.Prefab(tile);
        return tile;
    }

    static GameObject Star()
    {
        GameObject star = Make("Star", null);
        star.AddComponent<StarScript>();
        BoxCollider box = star.AddComponent<BoxCollider>();
        box.isTrigger = true;
        // A star's box is 25 by 25, much larger than a tile's 10 by 10.
        box.size = new Vector3(25, 25, 10);
        Engine.Prefab(star);
        return star;
    }

    static GameObject EventBox()
    {
        GameObject box = Make("EventBox", null);
        EventBoxHandler handler = box.AddComponent<EventBoxHandler>();
        handler.Label = Make<Text>("Label", box.transform);
        handler.Description = Make<Text>("Description", box.transform);
        // OptionButton and Options must already hold at least four slots, or these assignments
        // throw. Button i is named from 1 but passes i from 0: Option3 calls Nav with 2.
        for (int i = 0; i < 4; i++)
        {
            handler.OptionButton[i] = MakeButton("Option" + (i + 1), box.transform, handler, "Nav", i);
            handler.Options[i] = handler.OptionButton[i].gameObject.AddComponent<Text>();
        }
        // Close carries no argument.
        handler.CloseButton = MakeButton("Close", box.transform, handler, "CloseEvent");
        handler.Visual = Make<Image>("Visual", box.transform);
        Engine.Prefab(box);
        return box;
    }

    static GameObject JumpOverlay()
    {
        GameObject overlay = Make("JumpOverlay", null);
        OverlayUpdater updater = overlay.AddComponent<OverlayUpdater>();
        updater.GridText = Make<Text>("GridText", overlay.transform);
        updater.UsageText = Make<Text>("UsageText", overlay.transform);
        Engine.Prefab(overlay);
        return overlay;
    }

    static GameObject EndScreen()
    {
        GameObject screen = Make("EndScreen", null);
        EndGame end = screen.AddComponent<EndGame>();
        end.WipeText = Make<Text>("WipeText", screen.transform);
        end.Message = Make<Text>("Message", screen.transform);
        end.ScreenWipe = "////////////////////////////////";
        Engine.Prefab(screen);
        return screen;
    }
}
