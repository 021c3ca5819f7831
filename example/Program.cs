// The game's start: plays the engine's part (build list, scenes, taps, drags, contacts, frames)
// and prints what the game's own objects hold after its code has run.
using System;
using UnityEngine;

static class Program
{
    /// <summary>
    /// Starts at -1, which no scene index has, so the first call of Frames prints scene 0 and adds
    /// the event printer.
    /// </summary>
    static int level = -1;

    static void Main()
    {
        Scenes.Register();
        GameCenterBinding.bestScores["total"] = 0;
        // Load builds scene 0 at once and runs Awake. A LoadLevel asked for during a frame is
        // carried out only at that frame's end.
        Engine.Load(0);
        Frames(2);
        Console.WriteLine("1lock = " + PlayerPrefs.GetInt("1lock") + ", portrait autorotation " + iPhoneKeyboard.autorotateToPortrait);

        // Buttons is filled only when the SelectLevel scene is built, so the frames above must
        // have reached that scene. This taps the first level's button.
        Tap(Scenes.Buttons[0].transform.position);
        Frames(60);

        Frames(30);
        Tap(Scenes.Pipe.transform.position);
        Frames(60);
        Console.WriteLine("Ball launched: kinematic " + Scenes.Ball.GetComponent<Rigidbody>().isKinematic + ", velocity " + Scenes.Ball.GetComponent<Rigidbody>().velocity);

        // Drags one touch along a 250-pixel arc around the screen centre (480, 320), from 0 to 90
        // degrees in 5-degree steps. That is 19 frames: the first Began at (730, 320), the rest
        // Moved, ending near (480, 570).
        for (int angle = 0; angle <= 90; angle += 5)
        {
            float a = angle * Mathf.PI / 180;
            var touch = new Touch { position = new Vector2(Screen.width / 2 + 250 * (float)Math.Cos(a), Screen.height / 2 + 250 * (float)Math.Sin(a)), phase = angle == 0 ? TouchPhase.Began : TouchPhase.Moved };
            Input.touches.Add(touch);
            Frames(1);
            Input.touches.Clear();
        }
        Frames(30);
        Console.WriteLine("Camera up " + Scenes.Cam.transform.up + ", gravity " + Physics.gravity + ", timer " + Scenes.Gui.timerText.text);

        // Hands the ball's contact with each star over as the engine's physics would, calling
        // OnTriggerEnter on both objects.
        foreach (var star in Scenes.Stars) Engine.Trigger(Scenes.Ball.GetComponent<Collider>(), star.GetComponent<Collider>());
        Frames(20);
        Engine.Trigger(Scenes.Ball.GetComponent<Collider>(), Scenes.Exit.GetComponent<Collider>());
        Frames(100);

        Console.WriteLine("Score " + Scenes.Gui.scoreText.text + ", title " + Scenes.Gui.scoreTitleText.text + ", high score " + Scenes.Gui.highScoreText[0].text + ", timer " + Scenes.Gui.timerText.text);
        Tap(Scenes.NextButton.transform.position);
        Frames(60);
        Console.WriteLine("Level1stars = " + PlayerPrefs.GetInt("Level1stars") + ", Level1highscore = " + PlayerPrefs.GetInt("Level1highscore") + ", 1HGR = " + PlayerPrefs.GetInt("1HGR"));
        Console.WriteLine("1lock = " + PlayerPrefs.GetInt("1lock") + ", 2lock = " + PlayerPrefs.GetInt("2lock") + ", 3lock = " + PlayerPrefs.GetInt("3lock"));
        Console.WriteLine("Game Center best: " + GameCenterBinding.bestScores["total"]);
        Console.WriteLine("Loaded scene: " + Application.loadedLevel + " " + Application.loadedLevelName);
    }

    static void Tap(Vector3 world)
    {
        // ScreenOf turns the world point into the pixel where the current camera shows it, and the
        // touch is held for one frame as a tap.
        Input.touches.Add(new Touch { position = Scenes.ScreenOf(Scenes.Cam, world), phase = TouchPhase.Began });
        Frames(1);
        Input.touches.Clear();
    }

    /// <summary>Runs frames, printing each game event; the game clears its listeners on a load, so the printer is added again.</summary>
    static void Frames(int count)
    {
        for (int i = 0; i < count; i++)
        {
            if (level != Application.loadedLevel)
            {
                level = Application.loadedLevel;
                Console.WriteLine("-- scene " + level + " " + Application.loadedLevelName);
                GameGUI.GAME_EVENT += e => { if (e != EventType.NONE) Console.WriteLine("   event " + e); };
            }
            Engine.Frame();
        }
    }
}
