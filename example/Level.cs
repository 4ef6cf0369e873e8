/*
 * Builds a whole level in code and lets text commands drive it one fixed frame at a time. The
 * constructor wires each script's fields to the objects it needs and maps command phrases to
 * handlers or to simulated key presses. It ends with one frame so every script starts before the
 * first report. Do parses a command, runs it, steps one more frame and returns Show's one-line
 * summary. Show reads the summary from the UI texts and the active flags. Touch plays the part of
 * physics by sending trigger messages.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.Utility;

// The level as its scene file would build it, and the player's commands; the start and the
// tests both run it.
public class Level
{
    // A power of two, so game time adds up exactly.
    const float FrameTime = 1f / 64;

    /// <summary>
    /// Coins and Stones are filled in one loop over Coins.Length, so Stones must be at least as
    /// long as Coins; Controller is handed this same Vehicles array.
    /// </summary>
    public readonly GameObject[] Vehicles = new GameObject[2], Coins = new GameObject[3], Stones = new GameObject[3];
    public readonly GameObject Canvas, Wasted, Panel, Bomb;
    public readonly ChangingCameraPos Controller;
    readonly ScorCount scoring;
    readonly TimeCounter timer;
    readonly LevelFailed failed;
    /// <summary>
    /// Keyed by a command's words joined with single spaces; Do parses wait and touch coin or stone
    /// before it looks here.
    /// </summary>
    readonly Dictionary<string, Action> commands;

    public Level()
    {
        // Must come first: every GameObject constructor registers itself in Engine.Objects, so
        // clearing afterwards would drop this level's own objects; clearing here drops the
        // previous level's objects, held keys and clock.
        Engine.Clear();
        // Goes through the setter, which raises HighScore only when it is exceeded, so zero leaves
        // the stored high score alone.
        Z.GameManager.Instance.Score = 0;
        Canvas = new GameObject("mainCanvas");
        timer = Add<Text>("timer", Canvas).gameObject.AddComponent<TimeCounter>();
        timer.TimerText = timer.GetComponent<Text>();
        timer.Minutes = 1;
        // The countdown starts at one minute five; the tests read 1:04 after a one-second wait.
        timer.Seconds = 5;
        scoring = Canvas.AddComponent<ScorCount>();
        scoring.canvas = Canvas;
        scoring.ScoreText = Add<Text>("score", Canvas);
        // Set before any script runs, so Show prints zero from the start.
        scoring.ScoreText.text = "0";
        scoring.Midtext = Add<Text>("midtext", Canvas);
        scoring.Midtext.text = "0";
        scoring.midtextObj = scoring.Midtext.gameObject;
        scoring.MoveScore = Child("MoveScore", Canvas);
        Add<Text>("text", scoring.MoveScore);
        // Deactivated only after its Text child exists, so the child is there whenever the object
        // is shown or copied.
        scoring.MoveScore.SetActive(false);
        Text coinTotal = Add<Text>("coins", Canvas);
        GameObject coinPopup = Add<Image>("coinPopup", Canvas).gameObject, timePopup = Child("timePopup", Canvas);
        Text coinPopupText = Add<Text>("text", coinPopup), timePopupText = Add<Text>("text", timePopup);

        // Wasted and Panel are root objects, outside Canvas, so hiding the canvas does not hide
        // them.
        Wasted = new GameObject("wasted");
        Wasted.SetActive(false);
        Panel = new GameObject("levelFailed");
        failed = Panel.AddComponent<LevelFailed>();
        failed._rewardedVideo = Panel.AddComponent<RewardedVideoScript>();
        failed._time = timer;
        failed._highscore = Add<Text>("highScore", Panel);
        failed._levelScore = Add<Text>("levelScore", Panel);
        failed._Coins = Add<Text>("coins", Panel);
        // Deactivated before the first Step, so the opening frame's Wake skips its behaviours;
        // their Awake and OnEnable run when the panel is shown, because SetActive wakes the scene
        // once the loop is running.
        Panel.SetActive(false);
        timer.FailedDialog = Panel;

        Controller = new GameObject("controller").AddComponent<ChangingCameraPos>();
        failed._controller = Controller;
        Controller._freelookcam = new GameObject("camera");
        Controller._freelookcam.AddComponent<SmoothFollow>();
        Controller.leveFailDlg = Panel;
        Controller.mainCanvas = Canvas;
        Controller.wasted = Wasted;
        Controller.Vehicles = Vehicles;
        Controller.targetTransforms = new Transform[Vehicles.Length];
        for (int i = 0; i < Vehicles.Length; i++)
        {
            GameObject vehicle = Vehicles[i] = new GameObject("vehicle" + i) { tag = "vehicle" };
            // The stub's AddForce adds force times deltaTime over mass, so a force of 64000 held
            // for one 1/64 s frame adds 1 to the velocity.
            vehicle.AddComponent<Rigidbody>().mass = 1000;
            vehicle.AddComponent<BoxCollider>();
            CoinPicking coins = vehicle.AddComponent<CoinPicking>();
            coins.CoinPickImage = coinPopup;
            coins.coinCount = coinPopupText;
            coins.CointTextMain = coinTotal;
            TmePicking stones = vehicle.AddComponent<TmePicking>();
            stones.TimePickImage = timePopup;
            stones.Timer = timer.gameObject;
            stones._timeText = timePopupText;
            // This is each vehicle's only child, so it is GetChild(0), the transform the tests
            // expect the camera to follow.
            Controller.targetTransforms[i] = Child("target", vehicle).transform;
        }
        // Hidden only after both vehicles hold them, because the same popup objects serve both
        // vehicles.
        coinPopup.SetActive(false);
        timePopup.SetActive(false);

        for (int i = 0; i < Coins.Length; i++)
        {
            Coins[i] = new GameObject("coin" + i) { tag = "coin" };
            Coins[i].AddComponent<BoxCollider>();
            Coins[i].AddComponent<MeshRenderer>();
            Coins[i].AddComponent<CoinRespon>();
            Stones[i] = new GameObject("stone" + i) { tag = "Timer" };
            Stones[i].AddComponent<BoxCollider>();
        }

        Bomb = new GameObject("bomb") { tag = "bomb" };
        Bomb.AddComponent<SphereCollider>();
        Bomb.AddComponent<MeshRenderer>();
        Bomb.AddComponent<ResponingScript>();
        Bomb.AddComponent<BombExplosion>().bomb = Child("explosion", Bomb);
        // The explosion just made is the bomb's only child, and it starts hidden.
        Bomb.transform.GetChild(0).gameObject.SetActive(false);

        // Steer and race go straight to the scoring script; left and right only change the
        // held-key set that Input.GetKey reads on the next frame.
        commands = new Dictionary<string, Action>
        {
            ["press steer"] = scoring.OnKeyPressed,
            ["release steer"] = scoring.OnKeyRelease,
            ["press race"] = scoring.OnRacePressed,
            ["release race"] = scoring.OnRaceReleased,
            ["press left"] = () => Engine.Hold(KeyCode.LeftArrow),
            ["release left"] = () => Engine.LetGo(KeyCode.LeftArrow),
            ["press right"] = () => Engine.Hold(KeyCode.RightArrow),
            ["release right"] = () => Engine.LetGo(KeyCode.RightArrow),
            ["touch bomb"] = () => Touch(Vehicle, Bomb),
            // The video button is on the level-failed panel.
            ["video"] = () =>
            {
                // Outside the failed panel the video command does nothing, but Do still runs a
                // frame and reports.
                if (Panel.activeSelf)
                    failed._rewardedVideo.ShowRewardedVideo();
            }
        };
        // One frame, so every active behaviour gets Awake, OnEnable and Start before the first
        // Show.
        Step();
    }

    static GameObject Child(string name, GameObject parent)
    {
        GameObject child = new GameObject(name);
        // Children are appended in order, so GetChild indexes follow creation order, which Show
        // and the bomb setup rely on.
        child.transform.SetParent(parent.transform, false);
        return child;
    }

    static T Add<T>(string name, GameObject parent) where T : Component, new()
    {
        return Child(name, parent).AddComponent<T>();
    }

    /// <summary>
    /// Read through on each use, so it follows whichever vehicle the controller holds at that
    /// moment.
    /// </summary>
    public GameObject Vehicle => Controller.Vehicle;

    public void Step() => Engine.Frame(FrameTime);

    public void Wait(float seconds)
    {
        // Rounds to whole 1/64 s frames: wait 1 runs 64 frames, wait 0.01 gives 0.64 and runs one,
        // and wait 0 or a negative value runs none.
        for (int i = (int)Math.Round(seconds / FrameTime); i > 0; i--)
            Step();
    }

    // The engine's physics: both objects get OnTriggerEnter, while both colliders are on.
    public void Touch(GameObject a, GameObject b)
    {
        Collider ca = a.GetComponent<Collider>(), cb = b.GetComponent<Collider>();
        // An inactive object or a disabled collider on either side makes the touch do nothing for
        // both.
        if (a.activeInHierarchy && b.activeInHierarchy && ca.enabled && cb.enabled)
        {
            // a hears first, then b, and each receives the other's collider.
            a.SendMessage("OnTriggerEnter", cb);
            b.SendMessage("OnTriggerEnter", ca);
        }
    }

    // Runs one command, then a frame that shows it, and tells what the player sees.
    public string Do(string command)
    {
        // Empty entries are dropped, so "press  left" with two spaces still matches "press left".
        string[] words = command.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        Action act;
        // InvariantCulture parses "0.5" the same on any locale; a bad number throws
        // FormatException, which the start loop prints.
        if (words.Length == 2 && words[0] == "wait")
            Wait(float.Parse(words[1], CultureInfo.InvariantCulture));
        else if (words.Length == 3 && words[0] == "touch" && (words[1] == "coin" || words[1] == "stone"))
            Touch(Vehicle, (words[1] == "coin" ? Coins : Stones)[int.Parse(words[2])]);
        else if (commands.TryGetValue(string.Join(" ", words), out act))
            act();
        else
            return "unknown command: " + command;
        // The extra frame lets Update react before Show reads, so wait 1 advances 65 frames in
        // all; an unknown command returns earlier and lets no time pass.
        Step();
        return Show();
    }

    public string Show()
    {
        CoinPicking coins = Vehicle.GetComponent<CoinPicking>();
        TmePicking stones = Vehicle.GetComponent<TmePicking>();
        // The canvas's newest child; a name ending in (Clone) marks a copy made by
        // Object.Instantiate, and its first child's Text is reported as flown.
        GameObject flown = Canvas.transform.GetChild(Canvas.transform.childCount - 1).gameObject;
        // Optional parts appear only while shown, e.g. "time 1:15 | score 0 | bonus 0 | coins 0 |
        // time popup +10 |", then the vehicle's name, with frozen while its rigidbody is
        // kinematic.
        return "time " + timer.TimerText.text + " | score " + scoring.ScoreText.text + " | bonus " + scoring.Midtext.text
            + (flown.name.EndsWith("(Clone)") ? " | flown " + flown.transform.GetChild(0).GetComponent<Text>().text : "")
            + " | coins " + coins.CointTextMain.text
            + (coins.CoinPickImage.activeSelf ? " | coin popup " + coins.coinCount.text : "")
            + (stones.TimePickImage.activeSelf ? " | time popup " + stones._timeText.text : "")
            + (Wasted.activeSelf ? " | WASTED" : "")
            + (Panel.activeSelf ? " | level failed: high score " + failed._highscore.text + ", score "
                + failed._levelScore.text + ", coins " + failed._Coins.text : "")
            + " | " + Vehicle.name + (Vehicle.GetComponent<Rigidbody>().isKinematic ? " frozen" : "");
    }
}
