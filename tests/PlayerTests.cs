/*
 * Drives the tour end to end, one job per test. Start wipes saved preferences and boots the
 * player, optionally with an argument such as "outdoor" or "tr". Run feeds it script lines such as
 * tap, drag, pinch, wait and send. The checks then read the scene in two ways: through GUI.drawn,
 * the record of the last frame's draw calls, matched by prefix or parsed back into a Rect; and
 * through objects looked up by name, such as CameraRig with its clips and sounds. Every lookup
 * runs afresh, so a helper used after a reboot sees the new scene. Quaternions are compared
 * through ToString, so differences past three decimals count as equal.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// Each job of the tour, through the player's scenes and the real scripts.
public class PlayerTests {
    /// <summary>
    /// Clearing PlayerPrefs keeps saved settings from an earlier test out of this one. The
    /// read-back test calls Player.Start directly so that its saved values survive the reboot.
    /// </summary>
    static void Start(params string[] args) { PlayerPrefs.DeleteAll(); Player.Start(args); }
    static void Run(params string[] lines) { foreach (string l in lines) Player.Run(l); }
    /// <summary>
    /// Matches by prefix, so "button" catches any button and "texture musicButton" catches
    /// musicButtonTexture.
    /// </summary>
    static bool Drawn(string what) => GUI.drawn.Any(d => d.StartsWith(what));
    /// <summary>
    /// Single throws when the last frame drew no label or more than one, which makes the assertions
    /// that use it fail.
    /// </summary>
    static string Caption => GUI.drawn.Single(d => d.StartsWith("label"));
    static Transform Rig => GameObject.Find("CameraRig").transform;
    static AnimationState Clip(string name) => Rig.animation[name];
    static AudioSource Sound(string name) => GameObject.Find(name).GetComponent<AudioSource>();
    static float Fov => Rig.Find("Camera").camera.fieldOfView;
    static Rect Judgement => Rect(GUI.drawn.Single(d => d.StartsWith("texture judgeTextures")));
    /// <summary>
    /// Keeps the text after the first '(' and splits it on ',', ':' and ')', then takes the odd
    /// pieces. For example, "(x:0.00, y:30.00, width:2048.00, height:30.00)" splits into x, 0.00,
    /// y, 30.00, … and gives 0, 30, 2048, 30. Any text before the rect must hold no '('.
    /// </summary>
    static Rect Rect(string drawn) {
        float[] n = drawn.Split('(')[1].Split(',', ':', ')').Where((s, i) => i % 2 == 1).Select(s => float.Parse(s, CultureInfo.InvariantCulture)).ToArray();
        return new Rect(n[0], n[1], n[2], n[3]);
    }

    [Fact]
    public void BootLoadsTheTourOnTheMainMenu() {
        Start();
        Assert.IsType<IndoorScriptEn>(Rig.gameObject.GetComponent<IndoorScript>());
        Assert.True(Drawn("texture mainMenuTexture"));
    }

    [Fact]
    public void MainMenuRegionsLeadToTheirScreens() {
        // Each Start reboots onto the main menu, so each of the three taps is tried from a fresh
        // state.
        Start();
        Run("tap 1010 1152");
        Assert.True(Clip("InTimeTour").enabled);
        Start();
        Run("tap 302 1152");
        Assert.False(Drawn("texture mainMenuTexture"));
        Assert.True(Drawn("texture menuButtonTexture"));
        Start();
        Run("tap 1760 336");
        Assert.True(Drawn("texture museumInfoTexture"));
    }

    [Fact]
    public void ExteriorViewOrbitsZoomsSpinsAndOpensTheMenu() {
        Start();
        Run("tap 302 1152", "drag 1000 1300 1000 100");
        // The y that a point 3200 out and 360 up reaches when turned 70 degrees: 3200·sin70 +
        // 360·cos70 ≈ 3007 + 123 ≈ 3130. The long upward drag is expected to stop exactly there.
        float lowest = 3200 * MathF.Sin(70 * Mathf.Deg2Rad) + 360 * MathF.Cos(70 * Mathf.Deg2Rad);
        Assert.Equal(lowest, Rig.position.y, 1);
        Run("drag 1000 100 1000 1400");
        // Dragging back down brings y back to 360, the height at 0 degrees.
        Assert.Equal(360, Rig.position.y, 1);
        Run("pinch 900 800 1100 800 100 800 1900 800");
        // The fingers start 200 apart and end 1800 apart. The expected distance is 0.6 times the
        // start distance of (4000, 450, 0): 0.6 × 4025.2 ≈ 2415.1. The reverse pinch expects 1.3 ×
        // 4025.2 ≈ 5232.8.
        Assert.Equal(0.6f * Distance(4000, 450, 0), Distance(Rig.position.x, Rig.position.y, Rig.position.z), 1);
        Run("pinch 100 800 1900 800 900 800 1100 800");
        Assert.Equal(1.3f * Distance(4000, 450, 0), Distance(Rig.position.x, Rig.position.y, Rig.position.z), 1);
        // After a sideways drag the rig keeps turning between waits. After 200 more waits its
        // rotation is expected to be still.
        Run("drag 600 800 1000 800", "wait 5");
        Quaternion turning = Rig.rotation;
        Run("wait 5");
        Assert.NotEqual(turning.ToString(), Rig.rotation.ToString());
        Run("wait 200");
        Quaternion still = Rig.rotation;
        Run("wait 5");
        Assert.Equal(still.ToString(), Rig.rotation.ToString());
        // After the tap at (2000, 700), the next drag is expected to leave the rotation alone.
        // Only a second drag turns the rig again.
        Run("tap 2000 700", "drag 600 800 1000 800");
        Assert.Equal(still.ToString(), Rig.rotation.ToString());
        Run("drag 600 800 1000 800");
        Assert.NotEqual(still.ToString(), Rig.rotation.ToString());
    }

    static float Distance(float x, float y, float z) => MathF.Sqrt(x * x + y * y + z * z);

    [Fact]
    public void ChoraInTimePlaysFollowsSubtitlesPausesSeeksAndEnds() {
        Start();
        Run("tap 1010 1152", "wait 30");
        Assert.True(Clip("InTimeTour").speed > 0);
        Assert.True(Sound("Narration").isPlaying);
        Assert.Contains("Chora: the monastery", Caption);
        // The same spot toggles pause. While paused, the clip's time must not move between waits
        // and the narration must stop.
        Run("tap 50 790", "wait 10");
        float paused = Clip("InTimeTour").time;
        Run("wait 10");
        Assert.Equal(paused, Clip("InTimeTour").time);
        Assert.False(Sound("Narration").isPlaying);
        // The tap on the top edge seeks. The test expects 5 seconds on the clip and the caption
        // for that moment.
        Run("tap 782 30");
        Assert.Equal(5, Clip("InTimeTour").time, 1);
        Assert.Contains("Theodore Metochites", Caption);
        // Resuming and waiting 120 runs the tour to its end, after which no button is drawn.
        Run("tap 50 790", "wait 120");
        Assert.False(Drawn("button"));
        // The run is repeated on a 1024×768 screen with the taps moved to that layout. The finally
        // restores 2048×1536, the size the other tests' coordinates assume.
        Screen.width = 1024; Screen.height = 768;
        try {
            Start();
            Run("tap 505 576", "tap 30 420", "tap 357 15", "wait 10");
            Assert.Equal(5, Clip("InTimeTour").time, 1);
        } finally {
            Screen.width = 2048; Screen.height = 1536;
        }
    }

    [Fact]
    public void MuseumInfoOpensGoogleMaps() {
        Start();
        StringWriter output = new StringWriter();
        TextWriter console = Console.Out;
        // Console output is captured so that the OpenURL line can be checked. It is restored in
        // the finally so that a failing tap does not leave later output going into this buffer.
        Console.SetOut(output);
        try {
            Run("tap 1760 336", "tap 1039 1325");
        } finally {
            Console.SetOut(console);
        }
        Assert.True(Drawn("texture museumInfoTexture"));
        Assert.Contains("OpenURL http://maps.google.com/maps?q=41.030987,28.939147", output.ToString());
    }

    [Fact]
    public void MusicAndMapButtonsAreSavedAndReadBack() {
        Start();
        Run("tap 134 1482");
        Assert.Equal(0, Sound("BackgroundMusic").volume);
        // The default of -1 tells a saved 0 apart from a key that was never written.
        Assert.Equal(0, PlayerPrefs.GetFloat("MusicVolume", -1));
        Run("send setAction freeTour");
        Assert.True(Drawn("texture mapTexture"));
        Run("tap 384 1482");
        Assert.False(Drawn("texture mapTexture"));
        Assert.Equal(0, PlayerPrefs.GetInt("MapOn", -1));
        // Player.Start is called directly, not through Start, so the saved volume and map settings
        // are read back after the reboot.
        Player.Start();
        Assert.True(Drawn("texture musicButtonTexture"));
        Assert.Equal(0, Sound("BackgroundMusic").volume);
        Run("send setAction freeTour");
        Assert.True(Drawn("texture mapButtonTexture"));
        Assert.False(Drawn("texture mapTexture"));
    }

    [Fact]
    public void LastJudgementStaysWithinTheImageAndSwitches() {
        Start();
        // A drag far to the lower left is expected to stop with the image's right and bottom edges
        // on the screen's edges, at 2048 and 1536.
        Run("send setAction lastJudgement", "drag 1800 100 100 1500");
        Assert.Equal(2048, Judgement.x + Judgement.width, 1);
        Assert.Equal(1536, Judgement.y + Judgement.height, 1);
        Run("pinch 900 800 1100 800 100 800 1900 800");
        // Pinching out is expected to stop at 8192 wide, four times the screen's 2048. Pinching in
        // is expected to stop back at 2048.
        Assert.Equal(8192, Judgement.width, 1);
        Run("pinch 100 800 1900 800 900 800 1100 800");
        Assert.Equal(2048, Judgement.width, 1);
        Run("tap 1812 276");
        Assert.True(Drawn("texture judgeTextures[1]"));
    }

    [Fact]
    public void SettingsTogglesFlipAndAreSaved() {
        Start();
        Run("send EnterSettings", "tap 50 1520");
        Assert.True(Drawn("toggle \"On\" off"));
        Assert.Equal(0, PlayerPrefs.GetInt("SubtitlesOn", -1));
        // The taps are 30 pixels apart, GUILayout.rowHeight, so each one lands on a different
        // layout row.
        Run("tap 50 1490");
        Assert.Equal(1, PlayerPrefs.GetInt("SubtitlesOn", -1));
        Run("tap 50 1400");
        Assert.Equal(0, PlayerPrefs.GetInt("MapOn", -1));
    }

    [Fact]
    public void OutdoorSceneTurnsZoomsAndLeadsToTheTour() {
        Start("outdoor");
        Transform group = GameObject.Find("group_outdoorscene").transform;
        Quaternion before = group.rotation;
        Run("drag 1000 700 1400 300");
        Assert.NotEqual(before.ToString(), group.rotation.ToString());
        // An up-and-right drag tilts the group to −60 degrees. The following downward drag brings
        // the tilt back to 0.
        Assert.Equal(-60, Tilt(group), 2);
        Run("drag 1000 300 1000 700");
        Assert.Equal(0, Tilt(group), 2);
        Run("pinch 900 800 1100 800 100 800 1900 800");
        // A spread pinch narrows the field of view to 20. The reverse pinch widens it to 90.
        Assert.Equal(20, GameObject.Find("Camera").transform.camera.fieldOfView);
        Run("pinch 100 800 1900 800 900 800 1100 800");
        Assert.Equal(90, GameObject.Find("Camera").transform.camera.fieldOfView);
        Run("tap 61 51");
        Assert.True(Drawn("texture mainMenuTexture"));
    }

    // The group turns about Z by its tilt, then about Y, which leaves its Y axis alone.
    static float Tilt(Transform group) {
        // For a tilt of −60, up comes out as (0.866, 0.5, 0), and atan2(−0.866, 0.5) gives −60
        // degrees.
        Vector3 up = group.rotation * new Vector3(0, 1, 0);
        return MathF.Atan2(-up.x, up.y) * Mathf.Rad2Deg;
    }

    [Fact]
    public void TurkishEditionOpensWithItsOwnTexts() {
        Start("tr");
        Assert.IsType<IndoorScriptTr>(Rig.gameObject.GetComponent<IndoorScript>());
        Run("send EnterSettings");
        // The "tr" argument swaps in the Turkish script, whose toggle reads "Açık" instead of
        // "On".
        Assert.True(Drawn("toggle \"Açık\" on"));
    }

    [Fact]
    public void NarrativeCyclesPlayTheThreeToursInTurnThenTheMenu() {
        Start();
        Run("send setAction narrativeCycles", "wait 10");
        // Ten waits into the first tour, the scrollbar reads 0.37, and its top value, rightValue −
        // size, is 4.00.
        Assert.True(Drawn("scrollbar 0.37 of 4.00"));
        Run("tap 504 30");
        Assert.Equal(2, Clip("GuidedTour1").time, 1);
        Run("tap 50 790", "wait 5");
        float paused = Clip("GuidedTour1").time;
        Run("wait 5");
        Assert.Equal(paused, Clip("GuidedTour1").time);
        // Resuming and waiting 70 should end GuidedTour1 and start GuidedTour2. Another 120 waits
        // should start GuidedTour3.
        Run("tap 50 790", "wait 70");
        Assert.False(Clip("GuidedTour1").enabled);
        Assert.True(Clip("GuidedTour2").speed > 0);
        Run("wait 120");
        Assert.True(Clip("GuidedTour3").speed > 0);
        Run("tap 1800 200");
        Assert.True(Drawn("texture museumInfoTexture"));
        Assert.True(Drawn("texture musicButton"));
        // Closing the info with a tap lets the last tour run on to its end, after which no button
        // is drawn.
        Run("tap 1000 1000", "wait 120");
        Assert.False(Drawn("button"));
    }

    [Fact]
    public void FreeTourPointTurnsTheCameraToItAndReturns() {
        Start();
        // A tap at the screen's centre (1024, 768) picks the point whose caption is The Deesis.
        Run("send setAction freeTour", "tap 1024 768");
        Assert.Contains("The Deesis", Caption);
        Run("wait 100");
        // After 100 waits the clip is expected to rest at 3 seconds, with the rig facing (350, 40,
        // 0) and a field of view of 35.
        Assert.Equal(3, Clip("FreeTour").time, 2);
        Assert.Equal("(350.0, 40.0, 0.0)", Rig.rotation.eulerAngles.ToString());
        Assert.Equal(35, Fov);
        Run("tap 1000 1000", "wait 85");
        Assert.False(Drawn("button"));
        // A tap and 85 waits are expected to carry the clip back to near its start.
        Assert.InRange(Clip("FreeTour").time, 0.03f, 0.3f);
        Run("wait 20");
        Assert.False(Drawn("label"));
        Assert.True(Clip("FreeTour").speed > 0);
        Run("drag 800 800 1200 800");
        // 40·time/6 runs from 0 at 0 seconds to 40 at 6 seconds. The test expects the drag to move
        // the rig's yaw more than 10 degrees off that line.
        Assert.True(Math.Abs(Rig.rotation.eulerAngles.y - 40 * Clip("FreeTour").time / 6) > 10);
    }

    [Fact]
    public void MuseumLogoShowsTheInfoOverTheTourUntilATap() {
        Start();
        Run("send setAction freeTour", "tap 1800 200");
        Assert.True(Drawn("texture museumInfoTexture"));
        Assert.True(Drawn("texture mapTexture"));
        Run("tap 1000 1000");
        Assert.False(Drawn("texture museumInfoTexture"));
        Assert.True(Drawn("button pauseTexture"));
    }

    [Fact]
    public void AboutDrawsItsPage() {
        Start();
        Run("send setAction aboutChoraApp");
        Assert.True(Drawn("texture aboutTexture"));
    }

    [Fact]
    public void ExteriorViewTutorialShowsWhenIdleUntilATouch() {
        Start();
        // The idle limit lies between 3600 and 3601 waits: 3600 shows no tutorial and one more
        // shows it.
        Run("tap 302 1152", "wait 3600");
        Assert.False(Drawn("texture tutorialTexture"));
        Run("wait 1");
        Assert.True(Drawn("texture tutorialTexture"));
        Run("tap 1000 800");
        Assert.False(Drawn("texture tutorialTexture"));
    }
}
