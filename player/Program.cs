// The start: does the engine's part with the stand-in in stubs/. It builds the objects that the scripts look up
// (the art is blank named placeholders) and drives frames from typed input, one command a line.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Stands in for the engine's host: Build fills the scene whenever a level loads, and each typed
/// line becomes one or more frames run through Engine. The shared state is turkish, which is set
/// once, and rig, which is reset on every build.
/// </summary>
public static class Player {
    /// <summary>
    /// Set once by Start and read by BuildTour on every later load of level 1, so the edition holds
    /// across level changes.
    /// </summary>
    static bool turkish;
    /// <summary>
    /// The camera rig of the current level, or null in level 0. Build clears it first, so Show
    /// never reports a rig from an unloaded level.
    /// </summary>
    static GameObject rig;

    public static void Main(string[] args) {
        Start(args);
        string line;
        // ReadLine gives null at the end of input, which ends the program.
        while ((line = Console.ReadLine()) != null) {
            try {
                Run(line);
            } catch (TargetInvocationException e) { // as the engine does, a script's exception is printed and the frames go on
                Console.WriteLine(e.InnerException);
            }
        }
    }

    // Starts at level 0 with the English edition; "tr" for the Turkish one, "outdoor" at the outdoor scene.
    public static void Start(params string[] args) {
        turkish = args.Contains("tr");
        // This must be set before LoadLevel, because LoadLevel calls levelBuilder to fill the
        // scene.
        Engine.levelBuilder = Build;
        Engine.LoadLevel(args.Contains("outdoor") ? 2 : 0);
        // Runs one frame so the first Update and OnGUI happen before any command. If they request
        // a level, Frames keeps going until it has loaded.
        Frames(1);
    }

    public static void Run(string line) {
        string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // Each word after the first becomes a number, or NaN where it does not parse; for example,
        // "tap 10 x" gives [10, NaN].
        float[] n = w.Skip(1).Select(s => float.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out float f) ? f : float.NaN).ToArray();
        // This is also true when there are no numbers at all, so each branch checks the word count
        // as well.
        bool numbers = !n.Any(float.IsNaN);
        if (w.Length == 3 && w[0] == "tap" && numbers) {
            Frames(1, Touch(TouchPhase.Began, n[0], n[1]));
            Frames(1, Touch(TouchPhase.Ended, n[0], n[1]));
        } else if ((w.Length == 5 && w[0] == "drag" || w.Length == 9 && w[0] == "pinch") && numbers) {
            Gesture(n);
        } else if (w.Length == 2 && w[0] == "wait" && numbers) {
            // The count is truncated: "wait 2.9" runs 2 frames, and zero or a negative count runs
            // none except any load frames.
            Frames((int)n[0]);
        } else if ((w.Length == 2 || w.Length == 3) && w[0] == "send") {
            // An optional third word becomes the single argument, so Call looks for a
            // one-parameter method; with only two words it looks for a method with no parameters.
            object[] word = w.Skip(2).ToArray<object>();
            // ToList makes the call on every behaviour before Contains looks, so each script that
            // has the method gets it, not just the first one found.
            if (!Engine.Components<MonoBehaviour>().Select(b => Engine.Call(b, w[1], word)).ToList().Contains(true))
                Console.WriteLine("no script here has " + w[1]);
            Frames(1);
        } else if (w.Length == 1 && w[0] == "show") {
            Show();
        } else {
            Console.WriteLine("can't read: " + line);
        }
    }

    static Touch Touch(TouchPhase phase, float x, float y) => new Touch(phase, new Vector2(x, y));

    // One finger (x1 y1 x2 y2) or two (ax ay bx by, then ax2 ay2 bx2 by2), moved over a few frames, then lifted.
    static void Gesture(float[] n) {
        // Four numbers give one finger and eight give two.
        int fingers = n.Length / 4, steps = 5;
        // Finger i moves in a straight line from (n[2i], n[2i+1]) to the pair 2*fingers further
        // on. For example, "drag 0 0 100 50" at f = 0.4 gives (40, 20).
        Touch[] At(TouchPhase phase, float f) => Enumerable.Range(0, fingers).Select(i => Touch(phase,
            n[2 * i] + (n[2 * i + 2 * fingers] - n[2 * i]) * f, n[2 * i + 1] + (n[2 * i + 1 + 2 * fingers] - n[2 * i + 1]) * f)).ToArray();
        Frames(1, At(TouchPhase.Began, 0));
        // The five moves fall at f = 0.2 up to 1, so the last Moved is already at the end point
        // that Ended repeats. A gesture takes seven frames in all.
        for (int s = 1; s <= steps; s++) Frames(1, At(TouchPhase.Moved, s / (float)steps));
        Frames(1, At(TouchPhase.Ended, 1));
    }

    // Runs frames with these touches, and then more while a level has just been loaded, so that it draws.
    static void Frames(int count, params Touch[] touches) {
        bool loaded = false;
        for (int i = 0; i < count; i++) {
            // Each of the count frames gets the same touches.
            Input.SetTouches(touches);
            loaded = Engine.Frame();
        }
        while (loaded) {
            // These extra frames get no touches, so a gesture is not replayed into the newly
            // loaded level. The loop stops only at a frame that loads nothing.
            Input.SetTouches();
            loaded = Engine.Frame();
        }
    }

    static void Show() {
        foreach (string d in GUI.drawn) Console.WriteLine("  " + d);
        if (rig != null) {
            // Looks up the child named "Camera" that Rig attached.
            Console.WriteLine("field of view " + rig.transform.Find("Camera").camera.fieldOfView.ToString("F1", CultureInfo.InvariantCulture));
            Console.WriteLine("rig at " + rig.transform.position + ", turned " + rig.transform.rotation.eulerAngles);
        }
        GameObject group = GameObject.Find("group_outdoorscene");
        if (group != null) Console.WriteLine("group_outdoorscene turned " + group.transform.rotation.eulerAngles);
        // Lists only enabled states with nonzero speed, for example "FreeTour 1.20/6.00 s". A
        // state held at its end still counts.
        string clips = string.Join(", ", Engine.Components<Animation>().SelectMany(a => a.Cast<AnimationState>()).Where(s => s.enabled && s.speed != 0)
            .Select(s => string.Format(CultureInfo.InvariantCulture, "{0} {1:F2}/{2:F2} s", s.name, s.time, s.length)));
        if (clips != "") Console.WriteLine("clips playing: " + clips);
        foreach (AudioSource s in Engine.Components<AudioSource>().Where(s => s.isPlaying))
            Console.WriteLine(string.Format(CultureInfo.InvariantCulture, "sound {0} at volume {1:F2}", s.name, s.volume));
    }

    static void Build(int level) {
        Console.WriteLine("level " + level);
        rig = null;
        if (level == 0) new GameObject("Init").AddComponent<InitScript>();
        if (level == 1) BuildTour();
        if (level == 2) {
            new GameObject("group_outdoorscene");
            rig = Rig("OutdoorRig");
            // Build runs inside LoadLevel before Main and Start are called, so the placeholders
            // are already in place when the script first runs.
            Placeholders(rig.AddComponent<OutdoorScript>());
        }
    }

    static GameObject Rig(string name) {
        GameObject r = new GameObject(name);
        GameObject cam = new GameObject("Camera");
        cam.AddComponent<Camera>();
        cam.transform.parent = r.transform;
        return r;
    }

    static void BuildTour() {
        rig = Rig("CameraRig");
        IndoorScript s = turkish ? rig.AddComponent<IndoorScriptTr>() : rig.AddComponent<IndoorScriptEn>();
        Placeholders(s);
        Animation clips = rig.AddComponent<Animation>();
        // Each guided clip moves 400 units along x over 4 seconds. Each starts at the heading
        // where the previous one ends: 0 to 60, 60 to 120, then 120 to 180 degrees.
        Clip(clips, "GuidedTour1", 4, new Vector3(-900, 100, 200), new Vector3(-500, 100, 200), 0, 60);
        Clip(clips, "GuidedTour2", 4, new Vector3(-500, 100, 600), new Vector3(-100, 100, 600), 60, 120);
        Clip(clips, "GuidedTour3", 4, new Vector3(-100, 100, 1000), new Vector3(300, 100, 1000), 120, 180);
        Clip(clips, "FreeTour", 6, new Vector3(0, 100, 0), new Vector3(-300, 100, 400), 0, 40);
        Clip(clips, "InTimeTour", 8, new Vector3(4000, 450, 0), new Vector3(3000, 300, 1500), 0, -30);
        new GameObject("chora_outdoor");
        // One object per name in the script's inTimeAnimations, each with its own 8-second clip of
        // that name. Names ending in "_text" also get a GUI texture, and "minaret" gets a
        // renderer.
        foreach (string name in s.inTimeAnimations) {
            GameObject o = new GameObject(name);
            o.AddComponent<Animation>().AddClip(name, 8);
            if (name.EndsWith("_text")) o.AddComponent<GUITexture>().pixelInset = new Rect(100, 100, 800, 200);
            if (name == "minaret") o.AddComponent<Renderer>();
        }
        s.backgroundAudio = new GameObject("BackgroundMusic").AddComponent<AudioSource>();
        s.inTimeAudio = new GameObject("Narration").AddComponent<AudioSource>();
        // The free tour's points, the first straight ahead of the camera where the free tour begins.
        Vector3[] points = { new Vector3(0, 100, -300), new Vector3(200, 100, 0), new Vector3(-200, 100, -200) };
        for (int i = 0; i < points.Length; i++) {
            // Named free_tour_point_1 to free_tour_point_3, each with a radius-60 sphere that
            // Physics.Raycast can hit.
            GameObject p = new GameObject("free_tour_point_" + (i + 1));
            p.transform.position = points[i];
            p.AddComponent<SphereCollider>().radius = 60;
        }
        s.targetData = new[] { new Vector4(20, -10, 3, 35), new Vector4(-30, 0, 4.5f, 40), new Vector4(0, -20, 1.5f, 30) };
        // Texts are read from Texts/tr or Texts/en beside the program. A missing file throws
        // straight out of the build, which Main's catch does not take, so the program ends.
        string texts = Path.Combine(AppContext.BaseDirectory, "Texts", turkish ? "tr" : "en");
        s.inTimeSubtitle = new TextAsset { name = "InTime", text = File.ReadAllText(Path.Combine(texts, "InTime.srt")) };
        // One text per point, FreeTour1.txt to FreeTour3.txt, numbered like the point objects.
        s.freeTourTexts = points.Select((p, i) => new TextAsset { name = "FreeTour" + (i + 1), text = File.ReadAllText(Path.Combine(texts, "FreeTour" + (i + 1) + ".txt")) }).ToArray();
        s.settingsStrings = turkish ? new[] { "Ayarlar", "Altyazılar", "Vurgular", "Harita", "Anlatım", "Müzik", "Açık", "Kapalı" }
            : new[] { "Settings", "Subtitles", "Highlights", "Map", "Narration", "Music", "On", "Off" };
        s.customSkin = new GUISkin { name = "customSkin" };
        s.subtitleStyle = new GUIStyle();
    }

    /// <summary>
    /// Turns are in degrees about the vertical axis.
    /// </summary>
    static void Clip(Animation clips, string name, float length, Vector3 from, Vector3 to, float turnFrom, float turnTo) =>
        clips.AddClip(name, length).SetPath(from, Quaternion.Euler(0, turnFrom, 0), to, Quaternion.Euler(0, turnTo, 0));

    // A blank named placeholder for every texture and font field, two where the script takes [0] and [1].
    static void Placeholders(MonoBehaviour script) {
        // Only public fields are filled; fields of any other type keep their values.
        foreach (FieldInfo f in script.GetType().GetFields()) {
            // The field type must match exactly, so a field declared as Texture2D is left unset.
            if (f.FieldType == typeof(Texture)) f.SetValue(script, new Texture2D { name = f.Name });
            if (f.FieldType == typeof(Texture[])) f.SetValue(script, new Texture[] { new Texture2D { name = f.Name + "[0]" }, new Texture2D { name = f.Name + "[1]" } });
            if (f.FieldType == typeof(Font[])) f.SetValue(script, new[] { new Font { name = f.Name + "[0]" }, new Font { name = f.Name + "[1]" } });
        }
    }
}
