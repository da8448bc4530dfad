/*
 * Builds each scene from code when EngineHost loads it. Register fills EngineHost.scenes with one
 * builder per build index: the six fixed scenes first, then one per level. Every builder starts
 * with MainCamera and then assembles its objects through a few helpers. Obj sets the name, tag,
 * parent and local position. Sprite adds a renderer sized to the sprite. Button adds a box
 * collider so the camera's raycast can hit it, plus a script component. Script fields are filled
 * in right after creation. Level builders also read their egg count, music beats and scoring
 * thresholds from LEVELS, indexed by level number minus one.
 */
using System;
using System.Linq;
using UnityEngine;

/// <summary>
/// Builds the game's scenes in code, by build index as GameConfig numbers them, with the objects,
/// names, tags and fields that the scripts look up. Materials, textures, sounds and animation clips
/// are blank placeholders named as the scripts name them.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// The colour index used by eggs, chickens and vases selects from this order: 0 red, 1 blue, 2
    /// green. Mats builds its arrays in the same order.
    /// </summary>
    static readonly string[] COLORS = { "red", "blue", "green" };

    // Per level: eggs, beat times of its musics, maxBroken, qualify1..3.
    static readonly (int eggs, float[] beats, int maxBroken, int q1, int q2, int q3)[] LEVELS =
    {
        (4, new[] { 1.5f }, 3, 0, 2, 3),
        (6, new[] { 1.2f }, 4, 0, 2, 4),
        (8, new[] { 1.0f, 1.2f }, 4, 0, 2, 4),
    };

    /// <summary>
    /// The list is cleared first, so calling Register again does not append a second set. The order
    /// must match GameConfig: Welcome 0, Loading 1, ChooseLevel 2, Tutorial 3, Credits 4, Results
    /// 5, then level n at index 5 + n.
    /// </summary>
    public static void Register()
    {
        EngineHost.scenes.Clear();
        EngineHost.scenes.AddRange(new Action[] { Welcome, Loading, ChooseLevel, TutorialScene, Credits, Results });
        // LEVELS needs at least NUMLEVELS entries, because Level(n) reads LEVELS[n - 1].
        for (int level = 1; level <= GameConfig.NUMLEVELS; ++level)
        {
            // A C# for loop shares one variable across iterations, so each lambda must capture its
            // own copy. Otherwise every lambda would see the final value, NUMLEVELS + 1, and fail
            // on the LEVELS index.
            int n = level;
            EngineHost.scenes.Add(() => Level(n));
        }
    }

    /// <summary>
    /// The position is local, so children are placed relative to their parent; a null parent leaves
    /// the object at the root.
    /// </summary>
    static GameObject Obj(string name, GameObject parent, float x, float y, string tag = "Untagged", float z = 0.0f)
    {
        var go = new GameObject(name) { tag = tag };
        go.transform.parent = parent?.transform;
        go.transform.localPosition = new Vector3(x, y, z);
        return go;
    }

    /// <summary>
    /// The material is named after the object in lower case, e.g. PlayButton gets "playbutton". The
    /// renderer's size has zero depth.
    /// </summary>
    static GameObject Sprite(string name, GameObject parent, float x, float y, float width = 1.0f, float height = 1.0f)
    {
        GameObject go = Obj(name, parent, x, y);
        MeshRenderer renderer = go.AddComponent<MeshRenderer>();
        renderer.material = new Material(name.ToLowerInvariant());
        renderer.size = new Vector3(width, height, 0.0f);
        return go;
    }

    /// <summary>
    /// The collider copies the sprite's width and height and gets a depth of 1, so the touch area
    /// matches what is drawn. The script component T is returned so the caller can set its fields.
    /// </summary>
    static T Button<T>(string name, GameObject parent, float x, float y, float width = 1.0f, float height = 1.0f) where T : Component, new()
    {
        GameObject go = Sprite(name, parent, x, y, width, height);
        go.AddComponent<BoxCollider>().size = new Vector3(width, height, 1.0f);
        return go.AddComponent<T>();
    }

    /// <summary>
    /// An existing Animation is reused, and each clip is registered under its own name. Called with
    /// no clips, it only makes sure the component exists.
    /// </summary>
    static Animation Clips(GameObject go, params (string name, float length)[] clips)
    {
        Animation animation = go.GetComponent<Animation>() ?? go.AddComponent<Animation>();
        foreach (var (name, length) in clips)
        {
            animation.AddClip(new AnimationClip { name = name, length = length }, name);
        }
        return animation;
    }

    /// <summary>
    /// Makes a new array on each call, e.g. prefix "egg-" gives egg-red, egg-blue and egg-green.
    /// </summary>
    static Material[] Mats(string prefix) => COLORS.Select(c => new Material(prefix + c)).ToArray();

    /// <summary>
    /// The camera sits at z -10, in front of everything placed at z 0 or above. It carries the
    /// touch dispatcher and the music AudioSource that GameCamera drives.
    /// </summary>
    static void MainCamera()
    {
        GameObject camera = Obj("Main Camera", null, 0.0f, 0.0f, "MainCamera", -10.0f);
        camera.AddComponent<Camera>();
        camera.AddComponent<AudioSource>();
        camera.AddComponent<GameCamera>();
        camera.AddComponent<Controller>();
        // GameCamera finds this child with transform.Find("Fader"), so the name must stay. Its 14
        // by 10 size covers the view.
        GameObject fader = Sprite("Fader", camera, 0.0f, 0.0f, 14.0f, 10.0f);
        fader.transform.localPosition = new Vector3(0.0f, 0.0f, 1.0f);
        fader.AddComponent<Fader>();
        Clips(fader, ("fade-in", 1.0f), ("fade-out", 1.0f));
    }

    /// <summary>
    /// Every manager made here is tagged ScreenManager and placed at z -1.
    /// </summary>
    static GameObject Manager<T>(string name, out T manager) where T : Component, new()
    {
        GameObject go = Obj(name, null, 0.0f, 0.0f, "ScreenManager", -1.0f);
        manager = go.AddComponent<T>();
        return go;
    }

    /// <summary>
    /// The background is pushed back to z 0.5 behind the sliders and the back button. The root is
    /// returned so callers can store it or switch it off.
    /// </summary>
    static GameObject Settings(GameObject parent)
    {
        GameObject screen = Obj("SettingsScreen", parent, 0.0f, 0.0f);
        Sprite("SettingsBackground", screen, 0.0f, 0.0f, 8.0f, 8.0f).transform.localPosition = new Vector3(0.0f, 0.0f, 0.5f);
        VolumeSlider("MusicSlider", screen, 1.0f, Slider.Target.MUSIC);
        // The SoundSlider's AudioSource is not the camera's, so GameCamera.OnEffectsVolumeChanged
        // sets its volume from effects-volume.
        VolumeSlider("SoundSlider", screen, -1.0f, Slider.Target.SOUND).AddComponent<AudioSource>().clip = new AudioClip("effects-sample");
        Button<SettingsBackButton>("SettingsBackButton", screen, 0.0f, -3.0f);
        return screen;
    }

    static GameObject VolumeSlider(string name, GameObject parent, float y, Slider.Target target)
    {
        GameObject slider = Sprite(name, parent, 0.0f, y, 4.0f, 0.2f);
        slider.AddComponent<Slider>().target = target;
        // Both sliders name their handle SliderButton, which is why Host.Find needs a path such as
        // SoundSlider/SliderButton to tell them apart.
        SliderButton button = Button<SliderButton>("SliderButton", slider, 0.0f, 0.0f, 0.5f, 0.5f);
        // The limits sit at x -2 and 2, the two ends of the 4-wide bar.
        button.leftLimit = Sprite("LeftLimit", slider, -2.0f, 0.0f, 0.1f, 0.5f).transform;
        button.rightLimit = Sprite("RightLimit", slider, 2.0f, 0.0f, 0.1f, 0.5f).transform;
        return slider;
    }

    /// <summary>
    /// The dimmer blocks touches to what is behind it, not the buttons in front.
    /// </summary>
    static void Dimmer(GameObject parent)
    {
        GameObject dimmer = Sprite("Dimmer", parent, 0.0f, 0.0f, 14.0f, 10.0f);
        dimmer.transform.localPosition = new Vector3(0.0f, 0.0f, 0.5f);
        // The collider gets a depth of 0.2 around the dimmer's z of 0.5.
        dimmer.AddComponent<BoxCollider>().size = new Vector3(14.0f, 10.0f, 0.2f);
    }

    /// <summary>
    /// Only this builder makes the LoadingState, GameState and DebugConsole objects, each tagged
    /// with its own name.
    /// </summary>
    static void Welcome()
    {
        MainCamera();
        Obj("LoadingState", null, 0.0f, 0.0f, "LoadingState").AddComponent<LoadingState>();
        Obj("GameState", null, 0.0f, 0.0f, "GameState").AddComponent<GameState>();
        GameObject console = Obj("DebugConsole", null, -6.0f, 4.5f, "DebugConsole");
        console.AddComponent<TextMesh>();
        console.AddComponent<DebugConsole>();

        GameObject go = Manager("WelcomeScreenManager", out WelcomeScreenManager manager);
        manager.welcomeScreen = Obj("WelcomeScreen", go, 0.0f, 0.0f);
        Sprite("Title", manager.welcomeScreen, 0.0f, 2.0f, 6.0f, 2.0f);
        Button<PlayButton>("PlayButton", manager.welcomeScreen, 0.0f, -0.5f, 2.0f, 1.0f);
        Button<SettingsButton>("SettingsButton", manager.welcomeScreen, -3.0f, -3.0f);
        FullscreenButton fullscreen = Button<FullscreenButton>("FullscreenButton", manager.welcomeScreen, 3.0f, -3.0f);
        fullscreen.onMaterial = new Material("fullscreen-on");
        fullscreen.offMaterial = new Material("fullscreen-off");
        Button<CloseButton>("CloseButton", manager.welcomeScreen, 6.0f, 4.5f);
        Sprite("CornerBadge", manager.welcomeScreen, 0.0f, 0.0f, 0.5f, 0.5f).AddComponent<AnchorToScreen>();
        // Unlike the other welcome sprites, this hint has no parent, so it is not under
        // WelcomeScreen.
        Sprite("DesktopOnlyHint", null, 0.0f, -4.5f, 4.0f, 0.5f).AddComponent<DisableOnPlatform>();
        manager.settingsScreen = Settings(go);
    }

    static void Loading()
    {
        MainCamera();
        // Built directly rather than through Manager, so this manager keeps the Untagged tag while
        // sharing the z of -1.
        GameObject go = Obj("LoadingScreenManager", null, 0.0f, 0.0f, "Untagged", -1.0f);
        go.AddComponent<LoadingScreenManager>().loadingScreen = Sprite("LoadingPanel", go, 0.0f, 0.0f, 4.0f, 1.0f);
    }

    static void ChooseLevel()
    {
        MainCamera();
        GameObject go = Manager("ChooseLevelManager", out ChooseLevelManager manager);
        manager.chooseLevelScreen = Obj("ChooseLevelScreen", go, 0.0f, 0.0f);
        // One number material per level, in a single array that every tile shares.
        Material[] numbers = Enumerable.Range(1, GameConfig.NUMLEVELS).Select(n => new Material("number-" + n)).ToArray();
        for (int n = 1; n <= GameConfig.NUMLEVELS; ++n)
        {
            // Tiles are spread evenly over x -6 to 6. With three levels, n = 1, 2, 3 gives x -3, 0
            // and 3.
            Level tile = Button<Level>("Level" + n, manager.chooseLevelScreen, -6.0f + 12.0f * n / (GameConfig.NUMLEVELS + 1), 1.0f, 2.0f, 2.0f);
            tile.level = n;
            tile.levelLocked = new Material("level-locked");
            tile.levelUnlocked = new Material("level-unlocked");
            tile.numberMaterial = numbers;
            Clips(tile.gameObject, ("level-neverplayed", 1.0f));
            for (int star = 1; star <= 3; ++star)
            {
                // The three stars sit at x -0.5, 0 and 0.5, below the tile's centre.
                Sprite("Estrella" + star, tile.gameObject, 0.5f * star - 1.0f, -0.7f, 0.4f, 0.4f);
            }
            Sprite("Number", tile.gameObject, 0.0f, 0.2f);
        }
        Button<ResetButton>("ResetButton", manager.chooseLevelScreen, -4.5f, -3.0f);
        Button<SettingsButton>("SettingsButton", manager.chooseLevelScreen, -1.5f, -3.0f);
        Button<CreditsButton>("CreditsButton", manager.chooseLevelScreen, 1.5f, -3.0f);
        Button<TutorialButton>("TutorialButton", manager.chooseLevelScreen, 4.5f, -3.0f);
        manager.settingsScreen = Settings(go);

        manager.confirmResetScreen = Obj("ConfirmResetScreen", go, 0.0f, 0.0f);
        Sprite("ConfirmResetQuestion", manager.confirmResetScreen, 0.0f, 1.0f, 6.0f, 1.0f);
        // Only the Yes button sets yes; No keeps the field's default.
        Button<ConfirmResetButton>("ConfirmResetYes", manager.confirmResetScreen, -1.5f, -1.0f).yes = true;
        Button<ConfirmResetButton>("ConfirmResetNo", manager.confirmResetScreen, 1.5f, -1.0f);

        GameObject question = Obj("TutorialQuestion", go, 0.0f, 0.0f);
        Sprite("TutorialQuestionText", question, 0.0f, 1.0f, 6.0f, 1.0f);
        Button<TutorialQuestionButton>("TutorialQuestionYes", question, -1.5f, -1.0f).yes = true;
        Button<TutorialQuestionButton>("TutorialQuestionNo", question, 1.5f, -1.0f);
    }

    /// <summary>
    /// SavedEgg is built first so the Egg can refer to it. Egg.OnTriggerEnter creates a SavedEgg
    /// when an egg reaches the nest.
    /// </summary>
    static GameObject EggPrefab()
    {
        GameObject saved = Sprite("SavedEgg", null, 0.0f, 0.0f, 0.5f, 0.5f);
        saved.AddComponent<SavedEgg>();
        EngineHost.MakePrefab(saved);

        GameObject go = Sprite("Egg", null, 0.0f, 0.0f, 0.5f, 0.5f);
        // Put on the eggs' layer, with a collider and a Rigidbody, because Chicken sets the
        // Rigidbody's velocity when it throws.
        go.layer = GameConfig.EGGS_LAYER;
        go.AddComponent<BoxCollider>().size = new Vector3(0.5f, 0.5f, 1.0f);
        go.AddComponent<Rigidbody>();
        Egg egg = go.AddComponent<Egg>();
        egg.colorMaterial = Mats("egg-");
        egg.savedEgg = saved;
        EngineHost.MakePrefab(go);
        return go;
    }

    /// <summary>
    /// Colour indices from colors are picked at random for each egg and select from the egg's
    /// materials.
    /// </summary>
    static Chicken Chicken(string name, GameObject parent, float x, float y, GameObject egg, params int[] colors)
    {
        Chicken chicken = Sprite(name, parent, x, y).AddComponent<Chicken>();
        chicken.egg = egg;
        chicken.colors = colors;
        return chicken;
    }

    /// <summary>
    /// The vase holds two material sets per colour, with and without an egg, plus its own
    /// AudioSource and five named clips.
    /// </summary>
    static Vase Vase(string name, GameObject parent, float x, float y, int color)
    {
        GameObject go = Sprite(name, parent, x, y, 1.2f, 1.0f);
        go.AddComponent<BoxCollider>().size = new Vector3(1.2f, 1.0f, 1.0f);
        go.AddComponent<AudioSource>();
        Clips(go, ("vase-rotate", 0.3f), ("vase-rotate-back", 0.4f), ("vase-catch", 0.2f), ("vase-idle", 1.0f), ("vase-autodrop-warning", 0.5f));
        Vase vase = go.AddComponent<Vase>();
        vase.color = color;
        vase.eggMaterialColor = Mats("vase-egg-");
        vase.noEggMaterialColor = Mats("vase-");
        vase.catchSound = new AudioClip("vase-catch");
        vase.dropSound = new AudioClip("vase-drop");
        Sprite("EggMarker", go, 0.0f, 0.3f, 0.2f, 0.2f);
        return vase;
    }

    static Transform Hand(string name, GameObject parent, float x, float y, bool slide)
    {
        GameObject go = Obj(name, parent, x, y);
        go.AddComponent<TutorialVase>().slide = slide;
        // The TutorialVase component is on the parent, while the animation clips are on its Hand
        // sprite child.
        Clips(Sprite("Hand", go, 0.0f, 0.0f, 0.5f, 0.5f), ("tutorial-hand-touch", 0.5f), ("tutorial-hand-touch-loop", 1.0f), ("tutorial-hand-slide", 1.0f));
        return go.transform;
    }

    static void Nest(GameObject parent, float x, float y)
    {
        GameObject nest = Sprite("Nest", parent, x, y, 3.0f, 1.0f);
        // Egg.OnTriggerEnter compares against this tag to count an egg as saved.
        nest.tag = "Nest";
        nest.AddComponent<BoxCollider>().size = new Vector3(3.0f, 1.0f, 1.0f);
    }

    static void TutorialScene()
    {
        MainCamera();
        GameObject go = Manager("TutorialScreenManager", out TutorialScreenManager _);
        GameObject screen = Obj("TutorialScreen", go, 0.0f, 0.0f);
        GameObject tutorialObject = Obj("Tutorial", screen, 0.0f, 0.0f);
        Tutorial tutorial = tutorialObject.AddComponent<Tutorial>();
        // The tutorial chicken throws only colour 0, and all three vases are colour 0 and fixed.
        tutorial.chicken = Chicken("Chicken", tutorialObject, 0.0f, 4.0f, EggPrefab(), 0).transform;
        Vase[] vases = { Vase("Vase1", tutorialObject, 0.0f, 2.0f, 0), Vase("Vase2", tutorialObject, 0.0f, 0.0f, 0), Vase("Vase3", tutorialObject, 0.0f, -2.0f, 0) };
        foreach (Vase vase in vases)
        {
            vase.isTutorial = true;
            vase.isFixed = true;
        }
        tutorial.vase1 = vases[0].transform;
        tutorial.vase2 = vases[1].transform;
        tutorial.vase3 = vases[2].transform;
        Nest(tutorialObject, 0.0f, -4.0f);
        tutorial.message = Obj("Message", tutorialObject, -4.0f, 2.0f).transform;
        Sprite("Text", tutorial.message.gameObject, 0.0f, 0.0f, 4.0f, 2.0f);
        // Four message textures, named tutorial-message-1 to tutorial-message-4.
        tutorial.messageTexs = Enumerable.Range(1, 4).Select(n => new Texture { name = "tutorial-message-" + n }).ToArray();
        tutorial.line1 = new[] { Sprite("Line1", tutorialObject, 0.0f, 1.0f, 0.1f, 1.0f).transform };
        tutorial.line2 = new[] { Sprite("Line2", tutorialObject, 0.0f, -1.0f, 0.1f, 1.0f).transform };
        tutorial.line3 = new[] { Sprite("Line3", tutorialObject, 0.0f, -3.0f, 0.1f, 1.0f).transform };
        tutorial.hand1 = Hand("TouchHand1", tutorialObject, 1.0f, 2.0f, false);
        tutorial.hand2 = Hand("TouchHand2", tutorialObject, 1.0f, 0.0f, false);
        tutorial.hand3 = Hand("TouchHand3", tutorialObject, 1.0f, -2.0f, false);

        // One egg from the chicken through the three vases into the nest.
        var clip = new AnimationClip { name = "tutorial", length = 13.0f };
        (float, string, int)[] events =
        {
            (0.01f, "HideMessage", 0), (0.01f, "HideLine", 1), (0.01f, "HideLine", 2), (0.01f, "HideLine", 3),
            (0.01f, "HideTouch", 1), (0.01f, "HideTouch", 2), (0.01f, "HideTouch", 3),
            (0.2f, "ShowMessage", 0), (1.0f, "ThrowEgg", 0), (2.5f, "ShowMessage", 1),
            (3.5f, "ShowLine", 1), (3.5f, "ShowTouch", 1), (4.5f, "DumpVase", 1), (5.0f, "HideTouch", 1), (5.5f, "HideLine", 1),
            (5.5f, "ShowLine", 2), (5.5f, "ShowTouch", 2), (6.5f, "DumpVase", 2), (7.0f, "HideTouch", 2), (7.5f, "HideLine", 2),
            (7.5f, "ShowMessage", 2), (7.5f, "ShowLine", 3), (7.5f, "ShowTouch", 3), (8.5f, "DumpVase", 3), (9.0f, "HideTouch", 3),
            (9.5f, "HideLine", 3), (9.5f, "ShowMessage", 3), (11.5f, "HideMessage", 0), (12.5f, "EndTutorial", 0),
        };
        // Each tuple becomes an event on the 13-second clip. The 0.01 s events hide everything at
        // the start. Each vase step then shows a line and a hand, dumps the vase one second later,
        // and hides the hand and the line half a second apart.
        foreach (var (time, function, parameter) in events)
        {
            clip.AddEvent(new AnimationEvent { time = time, functionName = function, intParameter = parameter });
        }
        // The clip goes on tutorialObject, the object that carries the Tutorial component.
        Clips(tutorialObject).AddClip(clip, "tutorial");

        Button<SkipButton>("SkipButton", screen, 5.5f, -4.0f);
        Button<SettingsButton>("SettingsButton", screen, 5.5f, 4.0f);
        // Settings is built but switched off, and no manager field keeps it.
        Settings(go).SetActive(false);
        Dimmer(go);
    }

    static void Credits()
    {
        MainCamera();
        GameObject go = Manager("CreditsScreenManager", out CreditsScreenManager manager);
        GameObject screen = Obj("CreditsScreen", go, 0.0f, 0.0f);
        Sprite("CreditsText", screen, 0.0f, 1.0f, 8.0f, 5.0f);
        manager.version = Obj("Version", screen, 0.0f, -2.0f);
        manager.version.AddComponent<TextMesh>();
        Button<SkipButton>("SkipButton", screen, 5.5f, -4.0f);
        Button<CopyrightButton>("CopyrightButton", screen, 0.0f, -3.5f, 4.0f, 0.5f);
        Button<SettingsButton>("SettingsButton", screen, 5.5f, 4.0f);
        // This back button is a LoadLevel set to build index 2, the choose-level scene.
        Button<LoadLevel>("BackButton", screen, -5.5f, -4.0f).level = GameConfig.CHOOSELEVEL_LEVELINDEX;
        Settings(go).SetActive(false);
    }

    static void Results()
    {
        MainCamera();
        // The manager is made first, so its Start reads the progress before QualifyScreen writes it.
        GameObject go = Manager("QualifyScreenManager", out QualifyScreenManager manager);
        manager.qualifyScreen = Obj("QualifyScreen", go, 0.0f, 0.0f);
        QualifyScreen results = manager.qualifyScreen.AddComponent<QualifyScreen>();
        results.windowSuccess = new Material("window-success");
        results.windowFail = new Material("window-fail");
        results.musicSuccess = new AudioClip("music-success");
        results.musicFail = new AudioClip("music-fail");
        results.starYes = new Material("star-yes");
        results.starNo = new Material("star-no");
        results.animationStarYes = "star-yes";
        results.animationStarOffset = 0.2f;
        // The window sits at z 0.5, behind the stars and buttons.
        Sprite("Ventana", manager.qualifyScreen, 0.0f, 1.0f, 6.0f, 4.0f).transform.localPosition = new Vector3(0.0f, 1.0f, 0.5f);
        for (int star = 1; star <= 3; ++star)
        {
            // Stars at x -2, 0 and 2, each with a clip named like animationStarYes.
            Clips(Sprite("Estrella" + star, manager.qualifyScreen, 2.0f * star - 4.0f, 2.0f), ("star-yes", 1.0f));
        }
        GameObject debug = Sprite("Debug", manager.qualifyScreen, 0.0f, 4.5f, 6.0f, 0.5f);
        // With its renderer off, Host.Show lists this object only when its text is not empty.
        debug.GetComponent<Renderer>().enabled = false;
        debug.AddComponent<TextMesh>();
        Button<NextLevelButton>("BotonSiguienteNivel", manager.qualifyScreen, 3.0f, -2.0f);
        Button<RepeatLevelButton>("RepeatLevelButton", manager.qualifyScreen, 0.0f, -2.0f);
        Button<ChooseLevelButton>("ChooseLevelButton", manager.qualifyScreen, -3.0f, -2.0f);
        Button<SettingsButton>("SettingsButton", manager.qualifyScreen, -5.5f, 4.0f);
        manager.settingsScreen = Settings(go);

        GameObject final = Obj("PantallaFinJuego", go, 0.0f, 0.0f);
        Sprite("FinalScreen", final, 0.0f, 0.0f, 10.0f, 8.0f).AddComponent<FinalScreen>().music = new AudioClip("music-final");
        Button<SkipButton>("SkipButton", final, 5.5f, -4.0f);
    }

    /// <summary>
    /// n runs from 1 to NUMLEVELS.
    /// </summary>
    static void Level(int n)
    {
        var config = LEVELS[n - 1];
        MainCamera();

        // Chicken and Egg find this object through the LevelManager tag to report generated and
        // broken eggs.
        LevelManager levelManager = Obj("LevelManager", null, 0.0f, 0.0f, "LevelManager").AddComponent<LevelManager>();
        levelManager.level = n;
        levelManager.qualify1 = config.q1;
        levelManager.qualify2 = config.q2;
        levelManager.qualify3 = config.q3;
        levelManager.maxBroken = config.maxBroken;

        GameObject go = Manager("GameScreenManager", out GameScreenManager manager);
        manager.gameScreen = Obj("GameScreen", go, 0.0f, 0.0f);
        Button<PauseButton>("PauseButton", manager.gameScreen, 6.0f, 4.5f);
        Sprite("StartMessage", manager.gameScreen, 0.0f, -1.0f, 4.0f, 1.0f).AddComponent<StartMessage>();
        manager.pauseScreen = Obj("PauseScreen", go, 0.0f, 0.0f);
        Button<PauseBackButton>("PauseBackButton", manager.pauseScreen, 0.0f, 1.5f, 2.0f, 1.0f);
        Button<SettingsButton>("SettingsButton", manager.pauseScreen, 0.0f, 0.0f, 2.0f, 1.0f);
        Button<ChooseLevelButton>("ChooseLevelButton", manager.pauseScreen, 0.0f, -1.5f, 2.0f, 1.0f);
        manager.settingsScreen = Settings(go);
        manager.confirmScreen = Obj("ConfirmScreen", go, 0.0f, 0.0f);
        Sprite("ConfirmChooseLevelQuestion", manager.confirmScreen, 0.0f, 1.0f, 6.0f, 1.0f);
        Button<ConfirmChooseLevelButton>("ConfirmChooseLevelYes", manager.confirmScreen, -1.5f, -1.0f).yes = true;
        Button<ConfirmChooseLevelButton>("ConfirmChooseLevelNo", manager.confirmScreen, 1.5f, -1.0f);
        Dimmer(go);

        // Level 1 has free vases under its chickens; from level 2 on the blue vase is fixed over
        // the nest, and on level 3 the chickens throw both colours.
        GameObject egg = EggPrefab();
        // The blue vase and the second chicken share x 4 from level 2 on, the same x as the nest.
        float blueX = n == 1 ? 0.0f : 4.0f;
        // Null except on level 3; the ?? below then gives each chicken its own single colour, 0 or
        // 1.
        int[] colors = n == 3 ? new[] { 0, 1 } : null;
        Generator generator = Obj("Generator", null, 0.0f, 0.0f).AddComponent<Generator>();
        generator.eggs = config.eggs;
        generator.chickens = new[] { Chicken("Chicken1", null, -3.0f, 4.0f, egg, colors ?? new[] { 0 }), Chicken("Chicken2", null, blueX, 4.0f, egg, colors ?? new[] { 1 }) };
        generator.musicPack = Obj("MusicPack", generator.gameObject, 0.0f, 0.0f).AddComponent<MusicPack>();
        // One MusicInfo per beat entry. Level 3 gets music-3-1 at beat 1.0 and music-3-2 at beat
        // 1.2.
        generator.musicPack.music = config.beats.Select((beat, i) => new MusicPack.MusicInfo { music = new AudioClip("music-" + n + "-" + (i + 1)), beatTime = beat }).ToArray();

        // The walls at x -6.5 and 6.5 each get a BoxCollider, and both vases share them.
        Transform left = Obj("LeftLimiter", null, -6.5f, 1.0f).AddComponent<BoxCollider>().transform;
        Transform right = Obj("RightLimiter", null, 6.5f, 1.0f).AddComponent<BoxCollider>().transform;
        Vase red = Vase("Vase1", null, -3.0f, 1.0f, 0);
        Vase blue = Vase("Vase2", null, blueX, 1.0f, 1);
        red.leftLimiter = blue.leftLimiter = left;
        red.rightLimiter = blue.rightLimiter = right;
        // The blue vase moves only on level 1. Catching from the back is turned off only for the
        // red vase on level 3.
        blue.isFixed = n > 1;
        red.dontCatchOnBack = n == 3;
        // Only level 1 gives the red vase a hint hand, at (-3, 2) above it, in slide mode, with a
        // one-second timer.
        if (n == 1)
        {
            red.hasTutorial = true;
            red.tutorialTimer = 1.0f;
            red.tutorial = Hand("VaseHint", null, -3.0f, 2.0f, true);
        }
        // Placed at (4, -2.5), below where the blue vase stands from level 2 on.
        Nest(null, 4.0f, -2.5f);
    }
}
