// Builds the game's scenes in code from the real components, as the engine would load them from
// scene files (not written here), and registers them as the build list: 0 the start scene,
// 1 "Level1", 2 "Level2", 3 "SelectLevel". The example and the tests build the same scenes.
using UnityEngine;

public static class Scenes
{
    /// <summary>
    /// Buttons and the pipe go on this layer, and each canoMask is 1 &lt;&lt; 8 = 256.
    /// Physics.Raycast tests mask &amp; (1 &lt;&lt; layer), so it finds them.
    /// </summary>
    public const int CanoLayer = 8;
    /// <summary>
    /// Each build overwrites these fields, so they hold the latest scene's objects. After a load,
    /// earlier references point at destroyed objects.
    /// </summary>
    public static Camera Cam;
    public static GameGUI Gui;
    public static GameObject Ball, Pipe, Spike, Exit, Window, NextButton;
    public static GameObject[] Stars, Buttons;

    /// <summary>
    /// The order sets the build-list indexes that Load and LoadLevel use, and clearing first keeps
    /// repeated calls from adding duplicates. Level1 and Level2 share one builder, so they have the
    /// same layout.
    /// </summary>
    public static void Register()
    {
        Engine.Scenes.Clear();
        Engine.Scenes.Add(("Start", BuildStart));
        Engine.Scenes.Add(("Level1", BuildLevel));
        Engine.Scenes.Add(("Level2", BuildLevel));
        Engine.Scenes.Add(("SelectLevel", BuildSelectLevel));
    }

    public static GameObject Obj(string name, Vector3 position, GameObject parent = null)
    {
        var go = new GameObject(name);
        // The parent is set before localPosition, so the position is taken relative to the parent.
        if (parent != null) go.transform.parent = parent.transform;
        go.transform.localPosition = position;
        return go;
    }

    public static TextMesh Text(string name, GameObject parent = null)
    {
        var go = Obj(name, Vector3.zero, parent);
        go.AddComponent<Renderer>();
        return go.AddComponent<TextMesh>();
    }

    /// <summary>A squash that swells and settles back over the animation.</summary>
    public static HitCurve[] Squash() => new[] { new HitCurve { curve = new AnimationCurve(new Keyframe(0, 0), new Keyframe(0.5f, 0.3f), new Keyframe(1, 0)), eixos = new Vector3(1, -1, 0) } };

    public static ParticleEmitter Particles(GameObject parent)
    {
        var go = Obj("Particles", Vector3.zero, parent);
        // The clip is half a second long, so a sound started here stops after 25 frames of 0.02 s
        // at pitch 1.
        go.AddComponent<AudioSource>().clip = new AudioClip { length = 0.5f };
        return go.AddComponent<ParticleEmitter>();
    }

    /// <summary>The screen point where the camera sees a world point.</summary>
    public static Vector3 ScreenOf(Camera cam, Vector3 world)
    {
        // World units per pixel are 5 * 2 / 640 = 0.015625 with the default camera. This undoes
        // Camera.ScreenToWorldPoint and drops depth. For example, the pipe at (0, -2, 0), seen by
        // an unrotated camera at (0, 0, -10), lands at (480, -2 / 0.015625 + 320) = (480, 192).
        float unit = cam.orthographicSize * 2 / Screen.height;
        var d = world - cam.transform.position;
        return new Vector3(Vector3.Dot(d, cam.transform.right) / unit + Screen.width * 0.5f, Vector3.Dot(d, cam.transform.up) / unit + Screen.height * 0.5f, 0);
    }

    static void BuildStart()
    {
        var start = new GameObject("Start");
        start.AddComponent<StartGame>();
        start.AddComponent<ChangeLevel>().nextLevel = "SelectLevel";
    }

    static void BuildSelectLevel()
    {
        // Cam is set before the buttons because each button's cam is read from it below.
        Cam = Obj("Main Camera", new Vector3(0, 0, -10)).AddComponent<Camera>();
        var fade = Obj("FadeMenu", Vector3.zero).AddComponent<FadeMenu>();
        fade.fade = fade.gameObject.AddComponent<Renderer>();
        fade.musicBKG = fade.gameObject.AddComponent<AudioSource>();
        fade.speed = 2;
        Obj("Rank", Vector3.zero).AddComponent<RankGUI>().eventOn = EventType.RANK;
        // One material is handed to every button as its star.
        var starMaterial = new Material { name = "star" };
        Buttons = new GameObject[2];
        for (int i = 0; i < Buttons.Length; i++)
        {
            // With i = 0 and 1, the buttons sit at x = -1.5 and x = 1.5.
            var button = Buttons[i] = Obj("Button" + (i + 1), new Vector3(i * 3 - 1.5f, 0, 0));
            button.layer = CanoLayer;
            button.AddComponent<Collider>();
            var hit = button.AddComponent<HitFXraySelectLevel>();
            hit.curves = Squash();
            hit.speed = 2;
            hit.cam = Cam;
            hit.canoMask = 1 << CanoLayer;
            hit.audioPop = button.AddComponent<AudioSource>();
            var select = button.AddComponent<SelectLevelButton>();
            select.hitFXraySelectLevel = hit;
            select.star = starMaterial;
            select.number = Text("Number", button);
            // Shows 1-based numbers, "1" and "2".
            select.number.text = "" + (i + 1);
            select.cadeado = Obj("Padlock", Vector3.zero, button).AddComponent<Renderer>();
            select.stars = new Renderer[3];
            for (int s = 0; s < 3; s++) select.stars[s] = Obj("Star" + s, Vector3.zero, button).AddComponent<Renderer>();
        }
    }

    static void BuildLevel()
    {
        var camera = Obj("Main Camera", new Vector3(0, 0, -10));
        Cam = camera.AddComponent<Camera>();
        camera.AddComponent<CamControl>();
        Obj("StarsValues", Vector3.zero).AddComponent<StarsValues>().values = new[] { 300, 800, 1400 };

        // The GUI is a child of the camera, as is the end window built below.
        var gui = Obj("GameGUI", Vector3.zero, camera);
        Gui = gui.AddComponent<GameGUI>();
        Gui.fade = Obj("Fade", Vector3.zero, gui).AddComponent<Renderer>();
        Gui.fadeSpeed = 2;
        Gui.text = Text("FPS", gui);
        Gui.scoreText = Text("Score", gui);
        Gui.highScoreText = new[] { Text("HighScore", gui) };
        Gui.timerText = Text("Timer", gui);
        Gui.scoreTitleText = Text("Title", gui);
        Gui.newRecord = Obj("NewRecord", Vector3.zero, gui).AddComponent<Renderer>();
        Gui.musicBKG = gui.AddComponent<AudioSource>();
        string[] titles = { "Good!", "Great!", "Perfect!" };
        Gui.stars = new Star[titles.Length];
        for (int i = 0; i < titles.Length; i++)
        {
            var star = Obj("Star" + i, Vector3.zero, gui);
            star.AddComponent<WaveAngle>().enabled = false;
            // Each star gets its own renderer and texture, with the matching title from the list.
            Gui.stars[i] = new Star { starRenderer = star.AddComponent<Renderer>(), starTexture = new Texture(), scoreTitle = titles[i] };
        }

        // The pipe and the ball start at the same point, (0, -2, 0).
        Pipe = Obj("CanoStart", new Vector3(0, -2, 0));
        Pipe.layer = CanoLayer;
        Pipe.AddComponent<Collider>();
        var cano = Pipe.AddComponent<CanoStart>();
        cano.curves = Squash();
        cano.speed = 2;
        cano.angleParent = Obj("Mesh", Vector3.zero, Pipe).transform;
        cano.canoMask = 1 << CanoLayer;
        cano.audioPop = Pipe.AddComponent<AudioSource>();
        cano.particlePop = Particles(Pipe);
        Obj("Hint", new Vector3(0, -1, 0)).AddComponent<Renderer>().gameObject.AddComponent<Piscador>().duration = 0.3f;

        Ball = Obj("Plump", new Vector3(0, -2, 0));
        Ball.tag = "Player";
        Ball.AddComponent<Renderer>();
        Ball.AddComponent<Rigidbody>().isKinematic = true;
        Ball.AddComponent<SphereCollider>().radius = 0.36f;
        var explode = Ball.AddComponent<ExplodePlump>();
        explode.eventTrigger = EventType.HIT;
        explode.targets = new[] { Ball.GetComponent<Renderer>() };
        explode.particles = Particles(Ball);
        // Two pieces are made as children of the ball, and each starts kinematic.
        explode.targets2 = new Rigidbody[2];
        for (int i = 0; i < 2; i++)
        {
            explode.targets2[i] = Obj("Piece" + i, Vector3.zero, Ball).AddComponent<Rigidbody>();
            explode.targets2[i].isKinematic = true;
        }
        var coletor = Ball.AddComponent<Coletor>();
        coletor.particulasMola = Particles(Ball);
        var face = coletor.faceManager = Ball.AddComponent<FaceManager>();
        face.eye = Obj("Eye", Vector3.zero, Ball).AddComponent<Renderer>().gameObject.AddComponent<UVframe>();
        face.mouth = Obj("Mouth", Vector3.zero, Ball).AddComponent<Renderer>().gameObject.AddComponent<UVframe>();
        face.eye.nColunas = face.eye.nLinhas = face.mouth.nColunas = face.mouth.nLinhas = 4;
        face.faces = new[]
        {
            new Face { name = "normal", eye = 0, mouth = 0 },
            new Face { name = "come", eye = 1, mouth = 5, duration = 0.5f, eventType = EventType.MORDE, priority = 1 },
            new Face { name = "dor", eye = 3, mouth = 7, duration = 2, eventType = EventType.HIT, priority = 3 },
        };

        // Two candies tagged "star" with no end event. Only these are in Stars, which the example
        // triggers one by one.
        Stars = new[] { Candy("star", new Vector3(1, 0, 0)), Candy("star", new Vector3(2, 1, 0)) };
        Spike = Trigger("espinho", new Vector3(-3, 0, 0));
        Exit = Trigger("fim", new Vector3(3, 3, 0));

        // A child of the camera at local z 10, which is world z 0 while the camera stays unrotated
        // at (0, 0, -10).
        Window = Obj("EndWindow", new Vector3(0, 0, 10), camera);
        var win = Window.AddComponent<WinManager>();
        win.eventTypeOpen = EventType.END_LEVEL_MENU;
        win.eventTypeClose = new EventGroup[0];
        // Built last, after Cam has been set for this scene, because Button reads Cam.
        NextButton = Button(Vector3.zero, Window, EventType.END_LEVEL).gameObject;
    }

    /// <summary>A menu button that pops when tapped and then raises state; its icon is its first grandchild.</summary>
    public static HitFXray Button(Vector3 position, GameObject parent, EventType state)
    {
        var go = Obj("Button", position, parent);
        go.layer = CanoLayer;
        go.AddComponent<Collider>();
        // The icon sits under a Mesh child, which makes it the button's first grandchild.
        Obj("Icon", Vector3.zero, Obj("Mesh", Vector3.zero, go)).AddComponent<Renderer>();
        var hit = go.AddComponent<HitFXray>();
        hit.guiState = state;
        hit.curves = Squash();
        hit.speed = 2;
        // Here angleParent is the button's own transform, unlike the pipe, whose angleParent is
        // its Mesh child.
        hit.angleParent = go.transform;
        hit.cam = Cam;
        hit.canoMask = 1 << CanoLayer;
        hit.audioPop = go.AddComponent<AudioSource>();
        return hit;
    }

    public static GameObject Trigger(string tag, Vector3 position)
    {
        var go = Obj(tag, position);
        // The object's name and tag are both the given tag.
        go.tag = tag;
        go.AddComponent<Collider>().isTrigger = true;
        return go;
    }

    /// <summary>A candy the ball eats: it waves in place, and its first child holds its particles and sound.</summary>
    public static GameObject Candy(string tag, Vector3 position, EventType endEvent = EventType.NONE)
    {
        // Trigger adds no children, so the particle object made next is this candy's first child.
        var go = Trigger(tag, position);
        go.AddComponent<Renderer>();
        go.AddComponent<Wave>().dir = Vector3.up;
        Particles(go);
        go.AddComponent<Candy>().endEvent = endEvent;
        return go;
    }
}
