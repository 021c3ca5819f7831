/*
 * Runs the game's menu, level-select and level scenes on the stub engine frame by frame and checks
 * unlocking, scene changes, button and window animation, UI placement, launch, timer, scoring,
 * saving, sound and leaderboard behaviour. Every test begins with Play.NewRun or Play.StartLevel,
 * then loads scenes by index with Engine.Load, advances time with Engine.Frame or Engine.Frames,
 * and feeds input through taps, touches, collider triggers and raised events. Results are read
 * from PlayerPrefs keys, the event lists from Play.Record or StartLevel, static fields such as
 * GameGUI.LAST_MUSIC_TIME and GameGUI.TIMER_PAUSED, and the objects Scenes keeps. Many assertions
 * rest on exact frame counts, so changing a wait can catch an animation or fade before it ends.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;
using static EventType;
using static Play;

public class MenuAndLevelFlowTests
{
    /// <summary>
    /// Reads each key's saved int in the order given, so one Assert.Equal can compare several saved
    /// values at once.
    /// </summary>
    static int[] Prefs(params string[] keys) => keys.Select(k => PlayerPrefs.GetInt(k)).ToArray();

    /// <summary>
    /// Collects the first `stars` stars in order, then touches the exit and waits 80 frames for the
    /// end of the level; Scenes.Stars needs at least `stars` entries, and Exit(0) collects none.
    /// </summary>
    static void Exit(int stars)
    {
        var ball = Scenes.Ball.GetComponent<Collider>();
        for (int i = 0; i < stars; i++) Engine.Trigger(ball, Scenes.Stars[i].GetComponent<Collider>());
        Engine.Frames(5);
        Engine.Trigger(ball, Scenes.Exit.GetComponent<Collider>());
        Engine.Frames(80);
    }

    [Fact]
    public void LaunchUnlocksLevelOneAndLoadsNextLevel()
    {
        Play.NewRun();
        // Both flags start true so the check below shows that scene 0 itself cleared them.
        iPhoneKeyboard.autorotateToPortrait = iPhoneKeyboard.autorotateToPortraitUpsideDown = true;
        Engine.Load(0);
        Engine.Frame();
        Assert.Equal(1, PlayerPrefs.GetInt("1lock"));
        Assert.False(iPhoneKeyboard.autorotateToPortrait || iPhoneKeyboard.autorotateToPortraitUpsideDown);
        Assert.Equal("SelectLevel", Application.loadedLevelName);
    }

    [Fact]
    public void LevelSelectOpensUnlockedLevelsOnly()
    {
        Play.NewRun();
        PlayerPrefs.SetInt("1lock", 1);
        PlayerPrefs.SetInt("Level1stars", 2);
        // A stored music time of 5 is where the menu music resumes; after 30 frames it reads 5.6.
        GameGUI.LAST_MUSIC_TIME = 5;
        Engine.Load(3);
        Engine.Frames(30);
        // FADEOUT is a delegate, and its Target is the FadeMenu instance whose method it holds.
        var fade = (FadeMenu)FadeMenu.FADEOUT.Target;
        Assert.False(fade.fade.enabled);
        Assert.Equal(5.6f, fade.musicBKG.time, 3);
        SelectLevelButton open = Scenes.Buttons[0].GetComponent<SelectLevelButton>(), locked = Scenes.Buttons[1].GetComponent<SelectLevelButton>();
        Assert.Equal((false, true, true, false), (open.cadeado.enabled, open.number.renderer.enabled, locked.cadeado.enabled, locked.number.renderer.enabled));
        // Level1stars of 2 gives two "star" materials and a null name in the third slot.
        Assert.Equal(new[] { "star", "star", null }, open.stars.Select(s => s.sharedMaterials[0].name));

        // Tapping the locked button neither changes scene nor starts the fade.
        Play.Tap(Scenes.Buttons[1].transform.position);
        Engine.Frames(40);
        Assert.Equal((3, false), (Application.loadedLevel, fade.fade.enabled));

        Play.Tap(Scenes.Buttons[0].transform.position);
        Engine.Frames(10);
        Assert.True(fade.fade.enabled && fade.fade.material.color.a > 0.3f);
        float music = 0;
        // Records the music time each frame while scene 3 is still loaded, so `music` ends as the
        // last time read there; the saved time must be 0.3 ahead of it, and the 30-frame bound
        // stops a stuck fade from looping forever.
        for (int i = 0; i < 30 && Application.loadedLevel == 3; i++)
        {
            music = fade.musicBKG.time;
            Engine.Frame();
        }
        Assert.Equal("Level1", Application.loadedLevelName);
        Assert.Equal(music + 0.3f, GameGUI.LAST_MUSIC_TIME, 3);
    }

    [Fact]
    public void MenuButtonsPopAndWindowsOpenAndClose()
    {
        Play.NewRun();
        HitFXray pause = null, help = null, close = null;
        WinManager win = null;
        // This extra scene is loaded by index 4 below, so it has to be the fifth entry of
        // Engine.Scenes.
        Engine.Scenes.Add(("Menu", () =>
        {
            Scenes.Cam = Scenes.Obj("Cam", new Vector3(0, 0, -10)).AddComponent<Camera>();
            pause = Scenes.Button(new Vector3(2, 2, 0), null, PAUSE);
            help = Scenes.Button(new Vector3(-2, 2, 0), null, HELP);
            // The help button starts hidden, appears on PAUSE and hides again on PAUSE_CLOSED.
            help.eventTypeOpen = PAUSE;
            help.eventTypeClose = PAUSE_CLOSED;
            help.iniciaDesativado = true;
            var w = Scenes.Obj("Win", new Vector3(0, 0, 5));
            w.transform.localScale = new Vector3(2, 2, 2);
            win = w.AddComponent<WinManager>();
            win.eventTypeOpen = PAUSE;
            // The window closes on PAUSE_CLOSE and raises PAUSE_CLOSED once it has closed.
            win.eventTypeClose = new[] { new EventGroup { eventTypeClose = PAUSE_CLOSE, eventTypeWhenClose = PAUSE_CLOSED } };
            close = Scenes.Button(new Vector3(0, -1, 0), w, PAUSE_CLOSE);
        }));
        Engine.Load(4);
        var events = Play.Record();
        Engine.Frame();
        var icon = help.transform.GetChild(0).GetChild(0).renderer;
        Assert.False(help.gameObject.active || icon.enabled || win.gameObject.active);

        // The first tap hits the hidden help button and does nothing; the pause tap pops the
        // button and only raises PAUSE after 25 frames in total.
        Play.Tap(help.transform.position);
        Play.Tap(pause.transform.position);
        Engine.Frames(12);
        Assert.True(pause.transform.localScale.x > 1.2f);
        Assert.Empty(events);
        Engine.Frames(13);
        Assert.Equal(new[] { PAUSE }, events);
        Assert.True(help.gameObject.active && icon.enabled && close.gameObject.active);
        Engine.Frames(60);
        // Within 60 frames the window has grown almost to its local scale of 2.
        Assert.InRange(win.transform.localScale.x, 1.95f, 2);

        Play.Tap(close.transform.position);
        Engine.Frames(30);
        // PAUSE_CLOSE is raised while the window is still shrinking, and PAUSE_CLOSED follows 20
        // frames later.
        Assert.True(events.Last() == PAUSE_CLOSE && win.transform.localScale.x < 1.9f);
        Engine.Frames(20);
        Assert.Equal(new[] { PAUSE, PAUSE_CLOSE, PAUSE_CLOSED }, events);
        Assert.False(win.gameObject.active || close.gameObject.active || help.gameObject.active);
    }

    [Fact]
    public void UiPlacementAndLevelNumber()
    {
        Play.NewRun();
        TextMesh number = null, label = null;
        GameObject child = null, win = null;
        PausePosition[] placed = null;
        // One builder serves two scenes, so the same checks run at index 4 and index 5.
        Action build = () =>
        {
            Scenes.Cam = Scenes.Obj("Cam", new Vector3(0, 0, -10)).AddComponent<Camera>();
            number = Scenes.Text("Number");
            number.gameObject.AddComponent<LevelMenu>();
            label = Scenes.Text("Label");
            label.gameObject.AddComponent<ShowLevelText>();
            child = Scenes.Obj("Child", Vector3.zero, label.gameObject);
            child.active = false;
            placed = new PausePosition[3];
            for (int i = 0; i < 3; i++)
            {
                placed[i] = Scenes.Obj("Pause", new Vector3(1, 1, 2)).AddComponent<PausePosition>();
                placed[i].cam = Scenes.Cam;
                // Casts 0, 1 and 2 give Left, Center and Right, which land at x -7.5, 0 and 7.5
                // with y 4 and z kept at 2.
                placed[i].alinhamento = (TextAlignment)i;
            }
            win = Scenes.Obj("Win", new Vector3(3, 2, 7));
            win.AddComponent<IpadWin>();
        };
        Engine.Scenes.Add(("Menu", build));
        Engine.Scenes.Add(("Menu2", build));
        foreach (int index in new[] { 4, 5 })
        {
            Engine.Load(index);
            Engine.Frame();
            Assert.Equal(("" + index, "Level:" + index, true), (number.text, label.text, child.active));
            Assert.Equal(new[] { new Vector3(-7.5f, 4, 2), new Vector3(0, 4, 2), new Vector3(7.5f, 4, 2) }, placed.Select(p => p.transform.position));
            Assert.Equal(new Vector3(0, 0, 7), win.transform.position);
        }
    }

    [Fact]
    public void PipeTapLaunchesTheBallAndStartsTheClock()
    {
        Play.NewRun();
        Engine.Load(1);
        var up = new Vector3(0.6f, 0.8f, 0);
        // (0.6, 0.8) has length 1, so the expected launch velocity is up * 10 = (6, 8, 0).
        Scenes.Pipe.transform.up = up;
        var body = Scenes.Ball.GetComponent<Rigidbody>();
        var events = Play.Record();
        Engine.Frames(30);
        Assert.Equal(new[] { PAUSE_CLOSED, FADE_COMPLETED }, events);
        Assert.False(Scenes.Gui.fade.enabled);

        // A tap away from the pipe raises nothing and leaves the ball kinematic.
        Play.Tap(new Vector3(3, -2, 0));
        Engine.Frames(30);
        Assert.Equal((2, true), (events.Count, body.isKinematic));

        Play.Tap(Scenes.Pipe.transform.position);
        Assert.Equal(PIPE_TOUCH, events.Last());
        while (body.isKinematic) Engine.Frame();
        // The unbounded wait above needs the launch to happen eventually; three events means only
        // PIPE_TOUCH was added, with the timer still paused until START and PAUSE_CLOSED follow.
        Assert.Equal(up * 10, body.velocity);
        Assert.Equal((3, true), (events.Count, GameGUI.TIMER_PAUSED));
        Engine.Frames(20);
        Assert.Equal(new[] { START, PAUSE_CLOSED }, events.Skip(3));
        Assert.False(GameGUI.TIMER_PAUSED);
        Engine.Frames(60);
        Assert.Equal("58", Scenes.Gui.timerText.text);
    }

    [Fact]
    public void HelpAtStartHoldsControlUntilClosed()
    {
        Play.NewRun();
        Engine.Load(1);
        // Set before any frame runs, so the scene shows help instead of closing the pause.
        Scenes.Cam.GetComponent<CamControl>().ShowHelpAtStart = true;
        var events = Play.Record();
        Engine.Frames(30);
        Assert.Equal(new[] { HELP, FADE_COMPLETED }, events);
        Play.Tap(Scenes.Pipe.transform.position);
        // While help is open, a pipe tap raises no PIPE_TOUCH and a drag leaves the camera's up
        // unchanged.
        Drag();
        Assert.DoesNotContain(PIPE_TOUCH, events);
        Assert.Equal(Vector3.up, Scenes.Cam.transform.up);

        Raise(HELP_CLOSED);
        Drag();
        Assert.True(Scenes.Cam.transform.up.y < 0.9f);
        // Closing help frees the camera, but the pipe only starts the level once PAUSE_CLOSED is
        // also raised.
        Raise(PAUSE_CLOSED);
        Play.Tap(Scenes.Pipe.transform.position);
        Engine.Frames(30);
        Assert.Contains(START, events);
    }

    /// <summary>
    /// Holds one touch at (800, 320) for a frame, then moves it to (800, 500) for two frames; the
    /// 180-pixel vertical move is what tilts the camera.
    /// </summary>
    static void Drag()
    {
        Input.touches.Add(new Touch { position = new Vector2(800, 320) });
        Engine.Frame();
        Input.touches[0] = new Touch { position = new Vector2(800, 500), phase = TouchPhase.Moved };
        Engine.Frames(2);
        Input.touches.Clear();
    }

    [Fact]
    public void FinishingALevelScoresSavesAndReports()
    {
        var events = Play.StartLevel();
        GameCenterBinding.bestScores["total"] = 0;
        // With a total of 0 and level 2's saved 100, the reported total must equal this level's
        // score plus 100.
        PlayerPrefs.SetInt("2HGR", 100);
        new GameObject("Rank").AddComponent<RankGUI>();
        Exit(2);
        var gui = Scenes.Gui;
        int score = int.Parse(gui.scoreText.text), left = int.Parse(gui.timerText.text);
        Assert.Equal(new[] { STOP_TIMER, BOLHA_OFF, POWERUP_ESPINHOS_OFF, END_LEVEL_MENU }, events.SkipWhile(e => e != STOP_TIMER).Where(e => e != NONE));
        // Each remaining second is worth 20 points on top of a base from 200 up to 219; with 55
        // seconds left the score lies between 1300 and 1319.
        Assert.InRange(score, 200 + left * 20, 219 + left * 20);
        Assert.True((Scenes.Ball.transform.position - Scenes.Exit.transform.position).magnitude < 0.1f);
        Assert.False(Scenes.Ball.active);
        Assert.Equal("Great!", gui.scoreTitleText.text);
        Assert.Equal(new[] { true, true, false }, gui.stars.Select(s => s.starRenderer.material.mainTexture == s.starTexture && s.starRenderer.GetComponent<WaveAngle>().enabled));
        Assert.Equal(new[] { 2, 1, score, score }, Prefs("Level1stars", "2lock", "Level1highscore", "1HGR"));
        Assert.True(gui.newRecord.enabled);
        Assert.Equal(score + 100, GameCenterBinding.bestScores["total"]);
    }

    [Fact]
    public void EndWindowChoicesLoadTheRightScene()
    {
        Play.NewRun();
        while (Engine.Scenes.Count < 34) Engine.Scenes.Add(("Level" + Engine.Scenes.Count, Engine.Scenes[1].build));
        // Pads Engine.Scenes with copies of scene 1 up to index 33, then adds SelectLevel2 and
        // SelectLevel3 at 34 and 35; from level 1 END_LEVEL goes to Level2, TRY_AGAIN reloads
        // Level2, and SELECT_LEVEL picks SelectLevel from 16, SelectLevel2 from 17 and
        // SelectLevel3 from 33.
        foreach (var name in new[] { "SelectLevel2", "SelectLevel3" }) Engine.Scenes.Add((name, () => { }));
        foreach (var (from, e, to) in new[] { (1, END_LEVEL, "Level2"), (2, TRY_AGAIN, "Level2"), (16, SELECT_LEVEL, "SelectLevel"), (17, SELECT_LEVEL, "SelectLevel2"), (33, SELECT_LEVEL, "SelectLevel3") })
        {
            Engine.Load(from);
            Engine.Frames(30);
            var gui = Scenes.Gui;
            Raise(e);
            Engine.Frames(20);
            // Twenty frames after the event the old scene is still loaded with its fade past 0.7
            // alpha, and ten more frames bring in the target.
            Assert.Equal(from, Application.loadedLevel);
            Assert.True(gui.fade.material.color.a > 0.7f);
            Engine.Frames(10);
            Assert.Equal(to, Application.loadedLevelName);
            Assert.Equal(gui.musicBKG.time + 0.28f, GameGUI.LAST_MUSIC_TIME, 3);
        }
    }

    [Fact]
    public void StarsTitleAndRecordFollowTheThresholds()
    {
        Play.StartLevel();
        PlayerPrefs.SetInt("1HGR", 2000);
        // Waits out the clock before leaving with no stars, which scores low and, against a stored
        // 2000, sets no record and saves nothing new.
        Engine.Frames(2300);
        Exit(0);
        Assert.Equal("Passable!", Scenes.Gui.scoreTitleText.text);
        Assert.InRange(int.Parse(Scenes.Gui.scoreText.text), 1, 299);
        Assert.False(Scenes.Gui.newRecord.enabled);
        Assert.Equal("800", Scenes.Gui.highScoreText[0].text);
        Assert.Equal(new[] { 0, 2000 }, Prefs("Level1highscore", "1HGR"));
    }

    [Fact]
    public void PauseHoldsTheClockAndReappliesSound()
    {
        var events = Play.StartLevel();
        PlayerPrefs.SetInt("Level1highscore", 900);
        var gui = Scenes.Gui;
        Raise(PAUSE);
        string time = gui.timerText.text;
        Engine.Frames(100);
        Assert.Equal((time, "900"), (gui.timerText.text, gui.highScoreText[0].text));
        // Pausing raises the current sound settings again, so SOM_ON and MUSIC_ON follow PAUSE.
        Assert.Equal(new[] { PAUSE, SOM_ON, MUSIC_ON }, events.TakeLast(3));
        Raise(SOM_OFF, MUSIC_OFF, PAUSE);
        Assert.Equal(new[] { PAUSE, SOM_OFF, MUSIC_OFF }, events.TakeLast(3));
        Assert.Equal((0f, true), (AudioListener.volume, gui.musicBKG.mute));
        Raise(SOM_ON, MUSIC_ON);
        Assert.Equal((1f, false), (AudioListener.volume, gui.musicBKG.mute));
        Raise(PAUSE_CLOSED);
        Engine.Frames(100);
        // Once the pause is closed, 100 frames take 2 seconds off the clock.
        Assert.Equal("" + (int.Parse(time) - 2), gui.timerText.text);

        // Music turned off stays muted in the reloaded level, and the timer there stays paused
        // after PAUSE_CLOSED.
        Raise(MUSIC_OFF, TRY_AGAIN);
        Engine.Frames(30);
        Assert.True(Scenes.Gui.musicBKG.mute);
        Raise(PAUSE_CLOSED);
        Engine.Frames(10);
        Assert.True(GameGUI.TIMER_PAUSED);

        var sounds = new AudioSource[3];
        var go = new GameObject("Sounds");
        for (int i = 0; i < 3; i++) sounds[i] = go.AddComponent<AudioSource>();
        go.AddComponent<SoundEvent>().audios = new[] { PAUSE, MUSIC_OFF, MUSIC_ON }.Select((e, i) => new AudioEvent { audio = sounds[i], eventType = e }).ToArray();
        Engine.Frame();
        Raise(PAUSE);
        // Pausing re-raises MUSIC_OFF because music was turned off above, so the PAUSE and
        // MUSIC_OFF sources play and the MUSIC_ON source stays silent.
        Assert.Equal(new[] { true, true, false }, sounds.Select(a => a.isPlaying));
    }

    [Fact]
    public void LeaderboardSignsInOnceAndReportsTheTotal()
    {
        Play.NewRun();
        GameCenterBinding.bestScores["total"] = 0;
        foreach (var (key, value) in new[] { ("1HGR", 300), ("3HGR", 500), ("50HGR", 7), ("51HGR", 1000) }) PlayerPrefs.SetInt(key, value);
        Engine.Load(3);
        var events = Play.Record();
        Engine.Frame();
        // Only 1HGR through 50HGR count here: 300 + 500 + 7 = 807, and 51HGR's 1000 is left out.
        Assert.Equal(807, GameCenterBinding.bestScores["total"]);
        var console = Console.Out;
        var output = new StringWriter();
        // Console output is captured only around the RANK event and restored before the
        // assertions, so a failing assertion still leaves the console intact.
        Console.SetOut(output);
        Raise(RANK);
        Console.SetOut(console);
        Assert.Equal(new[] { RANK, RANK_LOADED }, events);
        Assert.Contains("total (Week): 807", output.ToString());

        Play.NewRun();
        GameCenterBinding.signInAllowed = false;
        Engine.Load(3);
        Engine.Frame();
        // After a refused sign-in, a later load with sign-in allowed does not sign in, and RANK
        // answers with RANK_OFF.
        GameCenterBinding.signInAllowed = true;
        Engine.Load(3);
        events = Play.Record();
        Engine.Frame();
        Raise(RANK);
        Assert.False(GameCenterBinding.authenticated);
        Assert.Equal(new[] { RANK, RANK_OFF }, events);
    }

    [Fact]
    public void ResetEventLeavesOnlyLevelOneUnlocked()
    {
        Play.StartLevel();
        Exit(2);
        new GameObject("Reset").AddComponent<ResetGameEvent>().eventOn = RESET_GAME;
        Engine.Frame();
        var keys = new[] { "1lock", "2lock", "Level1stars", "Level1highscore", "1HGR" };
        Raise(RANK);
        // Skip(1) leaves out 1lock, which is the only key that is 1 again after the reset.
        Assert.DoesNotContain(0, Prefs(keys).Skip(1));
        Raise(RESET_GAME);
        Assert.Equal(new[] { 1, 0, 0, 0, 0 }, Prefs(keys));
    }
}
