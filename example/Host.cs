/*
 * Drives the game from text commands in place of a player: Begin registers the scenes, opens the
 * prefs file, loads scene 0 and runs one frame, and only then does Run accept commands. Run splits
 * a line into words and turns them into changes to the shared EngineHost state (mouse position,
 * mouse button, held keys), then advances time through Wait. Wait steps the engine in fixed FRAME
 * ticks and stops early once EngineHost.quit is set. Find locates objects by name path for tap and
 * drag, and Show prints the active, visible objects and their sounds to EngineHost.output.
 */
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

/// <summary>
/// The engine's part that Unity plays: runs frames of 1/60 s and turns typed commands into the
/// mouse, the keys and the passing of time.
/// </summary>
public static class Host
{
    /// <summary>
    /// Every engine step is this long, so one second of Wait is 60 calls to EngineHost.Frame.
    /// </summary>
    public const float FRAME = 1.0f / 60.0f;

    public static void Begin(string playerPrefsFile)
    {
        // The scene builders must be in EngineHost.scenes before LoadScene(0) looks one up by
        // index.
        Scenes.Register();
        EngineHost.Reset();
        PlayerPrefs.Open(playerPrefsFile);
        EngineHost.LoadScene(0);
        // One frame passes so the welcome scene has been updated once before the first command
        // arrives.
        Wait(FRAME);
    }

    public static void Run(string line)
    {
        // Empty entries are dropped, so repeated spaces do not shift word positions, and a blank
        // line does nothing.
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0)
        {
            return;
        }
        switch (words[0])
        {
            // Press holds the button down for one frame, then it is up for two more, three frames
            // in all. A tap with the wrong word count falls to the help text.
            case "tap" when words.Length == 2:
                if (Press(words[1]))
                {
                    EngineHost.mouseButton = false;
                    Wait(2 * FRAME);
                }
                break;
            // The button stays down after the move, so a release command is needed to end the
            // drag.
            case "drag" when words.Length == 3:
                if (Press(words[1]))
                {
                    float x = Number(words[2]);
                    Camera camera = Camera.main;
                    // Steps are taken in world units, so the screen position is converted first;
                    // only x changes, y and z keep their values.
                    Vector3 mouse = camera.ScreenToWorldPoint(EngineHost.mousePosition);
                    while (Math.Abs(mouse.x - x) > 0.01f && !EngineHost.quit)
                    {
                        // Moves at most 0.25 world units a frame, e.g. from x 0 to x 1 takes four
                        // frames and stops within 0.01 of the target.
                        mouse.x += Math.Clamp(x - mouse.x, -0.25f, 0.25f);
                        EngineHost.mousePosition = camera.WorldToScreenPoint(mouse);
                        Wait(FRAME);
                    }
                }
                break;
            case "release":
                EngineHost.mouseButton = false;
                Wait(FRAME);
                break;
            // The key string is stored exactly as typed, held for the given seconds and then
            // removed.
            case "key" when words.Length == 3:
                EngineHost.keys.Add(words[1]);
                Wait(Number(words[2]));
                EngineHost.keys.Remove(words[1]);
                break;
            case "wait" when words.Length == 2:
                Wait(Number(words[1]));
                break;
            case "show":
                Show();
                break;
            // Unknown words and known commands with the wrong word count both land here; quit
            // itself is handled by the input loop, not by Run.
            default:
                EngineHost.output.WriteLine("commands: tap NAME, drag NAME X, release, key KEY SECONDS, wait SECONDS, show, quit");
                break;
        }
    }

    /// <summary>
    /// An active object by name, or by a path of names such as MusicSlider/SliderButton.
    /// </summary>
    public static GameObject Find(string path)
    {
        // The last name is matched against the object itself and each earlier one against the next
        // parent up, so MusicSlider/SliderButton picks the SliderButton under MusicSlider.
        // Ancestors above the path are not checked, and the first active match in
        // EngineHost.Objects order wins.
        string[] names = path.Split('/');
        return EngineHost.Objects.FirstOrDefault(g => g.activeInHierarchy && Matches(g.transform, names, names.Length - 1));
    }

    /// <summary>
    /// A parent that runs out (null) before index 0 is reached fails the match.
    /// </summary>
    static bool Matches(Transform t, string[] names, int i) =>
        t != null && t.gameObject.name == names[i] && (i == 0 || Matches(t.parent, names, i - 1));

    /// <summary>
    /// The invariant culture makes "0.5" parse in any locale; text that is not a number throws out
    /// of Run.
    /// </summary>
    static float Number(string text) => float.Parse(text, CultureInfo.InvariantCulture);

    static bool Press(string name)
    {
        GameObject target = Find(name);
        if (target == null)
        {
            EngineHost.output.WriteLine("no active object " + name);
            return false;
        }
        Collider collider = target.GetComponent<Collider>();
        // Aiming at the collider's bounds centre puts the mouse over the box that a ray from the
        // camera can hit; objects without a collider use their position.
        EngineHost.mousePosition = Camera.main.WorldToScreenPoint(collider != null ? collider.bounds.center : target.transform.position);
        EngineHost.mouseButton = true;
        Wait(FRAME);
        return true;
    }

    static void Wait(float seconds)
    {
        // The frame count is seconds divided by FRAME, rounded to the nearest whole number, e.g.
        // 0.5 s gives 30 frames and 0.005 s gives none.
        for (int i = 0; i < Math.Round(seconds / FRAME) && !EngineHost.quit; ++i)
        {
            EngineHost.Frame(FRAME);
        }
    }

    static void Show()
    {
        EngineHost.output.WriteLine("scene " + EngineHost.sceneIndex);
        // One line per active object that has an enabled renderer or non-empty text, in
        // EngineHost.Objects order: name, position, material, /texture, quoted text, and the
        // playing clip in brackets.
        foreach (GameObject go in EngineHost.Objects.Where(g => g.activeInHierarchy))
        {
            Renderer renderer = go.GetComponent<Renderer>();
            TextMesh text = go.GetComponent<TextMesh>();
            Animation animation = go.GetComponent<Animation>();
            AudioSource audio = go.GetComponent<AudioSource>();
            if ((renderer != null && renderer.enabled) || (text != null && text.text != ""))
            {
                // Trailing newlines are trimmed and inner ones are printed as " | ", so each
                // object's text stays on one output line.
                EngineHost.output.WriteLine("  " + go.name + " " + go.transform.position
                    + (renderer != null && renderer.material != null ? " " + renderer.material.name : "")
                    + (renderer != null && renderer.material?.mainTexture != null ? "/" + renderer.material.mainTexture.name : "")
                    + (text != null && text.text != "" ? " \"" + text.text.TrimEnd('\n').Replace("\n", " | ") + "\"" : "")
                    + (animation != null && animation.isPlaying ? " [" + animation.playing + "]" : ""));
            }
            // Sound lines are printed for every active object whose audio source has a clip, even
            // when the object has no visible line.
            if (audio != null && audio.clip != null)
            {
                // Volume is printed with two decimals in the invariant culture.
                EngineHost.output.WriteLine("  sound " + go.name + ": " + audio.clip.name + " volume "
                    + audio.volume.ToString("0.00", CultureInfo.InvariantCulture) + (audio.isPlaying ? " playing" : " paused"));
            }
        }
    }
}
