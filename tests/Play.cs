// Test helpers: a fresh run of the game for each test, the events it raises, taps and level starts.
using System.Collections.Generic;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public static class Play
{
    /// <summary>Empties the scene, the saved progress and the game's static state, as a new launch does.</summary>
    public static void NewRun()
    {
        Engine.Reset();
        Scenes.Register();
        PlayerPrefs.DeleteAll();
        GameGUI.GAME_EVENT = null;
        GameGUI.LEVEL_STARTED = false;
        GameGUI.TIMER_PAUSED = false;
        GameGUI.AUDIO_ON = GameGUI.MUSIC_ON = true;
        GameGUI.LAST_MUSIC_TIME = 0;
        RankGUI.leaderboards = null;
        RankGUI.logOneTime = false;
        GameCenterBinding.bestScores.Clear();
        GameCenterBinding.available = GameCenterBinding.signInAllowed = true;
        GameCenterBinding.authenticated = false;
        AudioListener.volume = 1;
        Application.platform = RuntimePlatform.IPhonePlayer;
        Application.loadedLevel = 0;
    }

    /// <summary>Every event raised from now on (listeners are cleared on a load).</summary>
    public static List<EventType> Record()
    {
        var events = new List<EventType>();
        GameGUI.GAME_EVENT += e => events.Add(e);
        return events;
    }

    public static void Raise(params EventType[] events)
    {
        foreach (var e in events) GameGUI.GAME_EVENT(e);
    }

    public static void Tap(Vector3 world)
    {
        Input.touches.Add(new Touch { position = Scenes.ScreenOf(Scenes.Cam, world), phase = TouchPhase.Began });
        Engine.Frame();
        Input.touches.Clear();
    }

    /// <summary>Loads a level, waits out the fade and taps the pipe until the level has started.</summary>
    public static List<EventType> StartLevel(int index = 1)
    {
        NewRun();
        Engine.Load(index);
        var events = Record();
        Engine.Frames(30);
        Tap(Scenes.Pipe.transform.position);
        Engine.Frames(55);
        return events;
    }
}
