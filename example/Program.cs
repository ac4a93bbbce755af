// The host's part: builds the menu scene (0) and the gameplay scene (1) in code from the game's
// classes, loads scene 0, then runs frames from the commands typed on standard input.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Stands in for the scenes and for the phone that runs them.
/// </summary>
static class Program
{
    /// <summary>
    /// Both are made in Main before any scene loads, so they count as assets: they stay out of
    /// Engine.objects, their components are never woken, and the scene builders only hand them on.
    /// </summary>
    static GameObject gameManagerPrefab, vehiclePrefab;

    /// <summary>
    /// An object made inactive still sits in Engine.objects, but visit, frame, find and show skip
    /// it and its children.
    /// </summary>
    static GameObject make(string name, GameObject parent = null, bool active = true)
    {
        GameObject g = new GameObject(name, parent);
        g.SetActive(active);
        return g;
    }

    /// <summary>
    /// A null text prints in show as an empty pair of quotes.
    /// </summary>
    static Text label(string name, GameObject parent = null, string text = null)
    {
        Text t = make(name, parent).AddComponent<Text>();
        t.text = text;
        return t;
    }

    static GameObject[] onOffButtons(string name, GameObject parent)
    {
        // Entry 0 reads "on" and entry 1 "off", and both start active.
        return new[] { label(name + "0", parent, "on").gameObject, label(name + "1", parent, "off").gameObject };
    }

    /// <summary>
    /// Runs inside Engine.load while building is set, so no Awake fires until the whole scene
    /// exists and every field below is already assigned.
    /// </summary>
    static void menuScene()
    {
        ScreenManager s = make("ScreenManager").AddComponent<ScreenManager>();
        s.gameManagerPrefab = gameManagerPrefab;
        s.loadingScreen = make("loadingScreen");
        s.gameNameText = label("gameNameText", s.loadingScreen);
        s.loadingBarSlider = make("loadingBarSlider", s.loadingScreen).AddComponent<Image>();
        s.loadingPercentageText = label("loadingPercentageText", s.loadingScreen);
        s.totalCashText = label("totalCashText");
        s.mainMenuScreen = make("mainMenuScreen");
        s.watchVideoButtonGameObject = make("watchVideoButtonGameObject", s.mainMenuScreen);
        s.videoNotAvailableTextGameObject = make("videoNotAvailableTextGameObject", s.mainMenuScreen);
        s.settingsMenuScreen = make("settingsMenuScreen");
        s.soundButtons = onOffButtons("soundButtons", s.settingsMenuScreen);
        s.musicButtons = onOffButtons("musicButtons", s.settingsMenuScreen);
        s.windowPreClose = make("windowPreClose");
        // These two start inactive, so the CameraAnimation, playerCamera and ColorManager under
        // vehicleGarrage are neither woken nor updated until it is activated.
        s.vehicleStoryMode = make("vehicleStoryMode", null, false);
        s.vehicleGarrage = make("vehicleGarrage", null, false);
        s.vehicleSelectionScreen = make("vehicleSelectionScreen");
        CameraAnimation intro = make("CameraAnimation", s.vehicleGarrage).AddComponent<CameraAnimation>();
        // A 2-second clip stays isPlaying for 100 frames at timeScale 1 (2 / 0.02).
        intro.gameObject.AddComponent<Animation>().clipLength = 2;
        intro.vehicleSelectionGUI = s.vehicleSelectionScreen;
        intro.playerCamera = make("playerCamera", s.vehicleGarrage);
        make("ColorManager", s.vehicleGarrage).AddComponent<ColorManager>();
    }

    static void gameplayScene()
    {
        LevelManager m = make("LevelManager").AddComponent<LevelManager>();
        m.vehicles = new[] { vehiclePrefab };
        m.vehiclePosition = make("vehiclePosition").transform;
        // show prints this as "vehiclePosition at (10, 0, 20)".
        m.vehiclePosition.position = new Vector3(10, 0, 20);
        m.loadingScreen = make("loadingScreen");
        m.loadingBarSlider = make("loadingBarSlider", m.loadingScreen).AddComponent<Image>();
        m.loadingPercentageText = label("loadingPercentageText", m.loadingScreen);
        m.totalCashText = label("totalCashText");
        m.levelText = label("levelText");
        m.levelSelectionScreen = make("levelSelectionScreen");
        GameObject controls = make("vehicleControlsPanel", null, false);
        m.controlsType = new[] { make("controlsType0", controls), make("controlsType1", controls) };
        // Five buttons with level_Id 0 to 4, matching the five entries of
        // PlayerInfo.unlockedLevels and levelRewardData.
        for (int i = 0; i < 5; i++)
        {
            LevelStatusChecker b = make("LevelButton" + i, m.levelSelectionScreen).AddComponent<LevelStatusChecker>();
            b.level_Id = i;
            b.levelText = label("levelText", b.gameObject);
            b.rewardText = label("rewardText", b.gameObject);
            b.lockIcon = make("lockIcon", b.gameObject);
            b.unlockIcon = make("unlockIcon", b.gameObject);
            b.levelSelectionScreen = m.levelSelectionScreen;
            b.vehicleControlsPanel = controls;
        }
        m.Levels = Enumerable.Range(0, 5).Select(i => make("Levels" + i)).ToArray();
        // The barrier sits under Levels0, and its 1-second clip lasts 50 frames at timeScale 1.
        make("BarrierAnimation", m.Levels[0]).AddComponent<BarrierAnimation>().gameObject.AddComponent<Animation>().clipLength = 1;
        GameObject mirror = make("mirrorCameraScript");
        mirror.AddComponent<Camera>().orthographicSize = 5.5f;
        m.mirrorCameraScript = mirror.AddComponent<CarMirrorCamera>();
        m.mirrorCameraScript.enabled = false;
        m.mirrorCameraScript.carCameraGui = make("carCameraGui", null, false);
        m.carMainCamera = make("carMainCamera").AddComponent<VehicleCamera>();
        // Disabled behaviours get no Start or Update from frame, and show tags this one
        // "(VehicleCamera disabled)".
        m.carMainCamera.enabled = false;
        GearScript gear = make("GearScript").AddComponent<GearScript>();
        gear.gearControls = new[] { label("gearControls0", gear.gameObject, "forward drive").gameObject, label("gearControls1", gear.gameObject, "not forward drive").gameObject };
        // The second control is hidden so the pair starts out matching isForwardDrive = true, as
        // changeControls would leave it.
        gear.gearControls[1].SetActive(false);
        m.levelCompletedScreen = make("levelCompletedScreen", null, false);
        m.levelRewardText = label("levelRewardText", m.levelCompletedScreen);
        m.levelFailedScreen = make("levelFailedScreen", null, false);
        m.pauseScreen = make("pauseScreen", null, false);
        m.soundButtons = onOffButtons("soundButtons", m.pauseScreen);
        m.musicButtons = onOffButtons("musicButtons", m.pauseScreen);
        m.windowRateMeScreen = make("windowRateMeScreen", null, false);
        m.likeGame = make("likeGame", m.windowRateMeScreen);
        m.rateGame = make("rateGame", m.windowRateMeScreen);
    }

    /// <summary>
    /// Returns the first active match in creation order, so "levelText" finds LevelManager's label
    /// before the buttons' own. If nothing matches, First throws and Main prints "cannot do".
    /// </summary>
    static GameObject find(string name) => Engine.objects.First(g => g.name == name && g.activeInHierarchy);

    static void show(GameObject g, string indent)
    {
        // The check uses the object's own flag, so an inactive object hides its whole subtree.
        if (!g.activeSelf) return;
        string line = indent + g.name;
        foreach (Component c in g.components)
        {
            if (c is Text t) line += " \"" + t.text + "\"";
            if (c is Camera k) line += " size " + k.orthographicSize;
            if (c is Behaviour b && !b.enabled) line += " (" + c.GetType().Name + " disabled)";
        }
        Vector3 p = g.transform.position;
        // Positions at the origin are left out.
        if (p.x != 0 || p.y != 0 || p.z != 0) line += " at (" + p.x + ", " + p.y + ", " + p.z + ")";
        Console.WriteLine(line);
        foreach (GameObject c in g.children) show(c, indent + "  ");
    }

    static void run(string[] w)
    {
        // A missing argument throws IndexOutOfRangeException, which Main reports.
        switch (w[0])
        {
            case "wait":
                // Converts seconds to 0.02-second frames, rounded: "wait 0.04" runs 2 frames. The
                // frame count ignores timeScale, so at timeScale 0 the frames still run but scaled
                // time stands still.
                for (int i = (int)Math.Round(double.Parse(w[1]) / 0.02); i > 0; i--) Engine.frame();
                break;
            case "key":
                // The key lasts one frame, because frame resets Input.pressed to None.
                Input.pressed = Enum.Parse<KeyCode>(w[1]);
                Engine.frame();
                break;
            case "set":
                // For example "set PlayerInfo.totalCash 500". The type is looked up in the game's
                // assembly and the value is converted from text. Instance fields, or types such as
                // int[] that Convert cannot produce, throw and are reported.
                FieldInfo field = typeof(LevelManager).Assembly.GetType(w[1].Split('.')[0]).GetField(w[1].Split('.')[1]);
                field.SetValue(null, Convert.ChangeType(w[2], field.FieldType));
                break;
            case "move":
                find(w[1]).transform.position = new Vector3(float.Parse(w[2]), float.Parse(w[3]), float.Parse(w[4]));
                break;
            case "load":
                // Only records the index. Main's Engine.load after the command builds the scene.
                SceneManager.LoadScene(int.Parse(w[1]));
                break;
            case "show":
                Console.WriteLine("timeScale " + Time.timeScale);
                // Lists top-level objects in creation order.
                foreach (GameObject g in Engine.objects.Where(g => g.parent == null)) show(g, "");
                break;
            default:
                // For example "LevelButton0 loadLevel": this calls the first Behaviour on the
                // object that has a public parameterless method with that name. call catches
                // exceptions thrown inside the method and prints them as "exception ...". No frame
                // runs here.
                find(w[0]).components.OfType<Behaviour>().First(b => b.GetType().GetMethod(w[1], Type.EmptyTypes) != null).call(w[1]);
                break;
        }
    }

    static void Main()
    {
        // Made before Engine.loaded is set, so AddComponent's wake returns early and these
        // components get no Awake on the prefab.
        gameManagerPrefab = new GameObject("GameManager");
        ButtonClickSoundScript sound = gameManagerPrefab.AddComponent<ButtonClickSoundScript>();
        gameManagerPrefab.AddComponent<AdsManager>();
        gameManagerPrefab.AddComponent<AudioSource>();
        // AudioSource.PlayOneShot prints these names, as in "sound buttonClickSound".
        sound.buttonClickSound = new AudioClip { name = "buttonClickSound" };
        sound.errorDisplaySound = new AudioClip { name = "errorDisplaySound" };
        sound.gameWinSound = new AudioClip { name = "gameWinSound" };
        sound.trapInjectedSound = new AudioClip { name = "trapInjectedSound" };
        sound.gamePlaybackGroundSound = new GameObject("gamePlaybackGroundSound", gameManagerPrefab);
        sound.menuBackGroundSound = new GameObject("menuBackGroundSound", gameManagerPrefab);
        vehiclePrefab = new GameObject("vehicles0");
        vehiclePrefab.AddComponent<car>();

        // The order of adding sets the build index: menuScene is 0 and gameplayScene is 1.
        Engine.scenes.Add(menuScene);
        Engine.scenes.Add(gameplayScene);
        SceneManager.LoadScene(0);
        // Builds scene 0 before the first command is read.
        Engine.load();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            // Blank lines are skipped.
            if (w.Length == 0) continue;
            try
            {
                run(w);
            }
            catch (Exception)
            {
                // Any failure prints one line and the loop goes on with the next command.
                Console.WriteLine("cannot do: " + line);
            }
            // Applies a pending "load" at once. After a frame the scene has already loaded, so
            // this returns early.
            Engine.load();
        }
    }
}
