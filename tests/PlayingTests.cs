/*
 * Runs whole-level scenarios. Each test starts a level through Play.StartLevel or Engine.Load,
 * then drives the ball, camera, clock, faces and pickups with simulated drags, taps, triggers and
 * collisions. The getters at the top look up the current ball through Scenes.Ball on every access,
 * so they keep working after a level restarts. Several tests end by loading scene 0 and checking
 * that a single listener remains on GAME_EVENT, which shows the level's components no longer
 * receive events. Play.NewRun resets static state between tests, and parallel test runs are
 * disabled, which this shared state requires.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static EventType;
using static Play;
using static UnityEngine.Engine;
using static Xunit.Assert;
using static Scenes;

public class PlayingTests
{
    static GameObject Plump => Scenes.Ball;
    static Rigidbody Body => Plump.GetComponent<Rigidbody>();
    static Collider Ball => Col(Plump);
    static Collider Col(GameObject g) => g.GetComponent<Collider>();
    static Vector3 V(float x, float y, float z = 0) => new Vector3(x, y, z);
    static Vector3 Zero => Vector3.zero;
    static Vector3 Up => Cam.transform.up;
    static Transform Pt(float x, float y) => Obj("P", V(x, y)).transform;
    /// <summary>
    /// The texture offset of the first shared material shows which cell of the atlas a face part
    /// displays.
    /// </summary>
    static void Shows(UVframe f, float x, float y) => Equal(new Vector2(x, y), f.renderer.sharedMaterials[0].GetTextureOffset("_MainTex"));
    /// <summary>
    /// Passes when the two vectors are less than 0.001 apart.
    /// </summary>
    static void Near(Vector3 a, Vector3 b) => True((a - b).magnitude < 1e-3f);
    static T On<T>(Component c) where T : Component, new() => c.gameObject.AddComponent<T>();
    static Renderer Part(GameObject parent) => Obj("Part", Zero, parent).AddComponent<Renderer>();
    /// <summary>
    /// Creates a trigger object with the given tag at the origin and adds the component to it.
    /// </summary>
    static T Add<T>(string tag = "Untagged") where T : Component, new() => Trigger(tag, Zero).AddComponent<T>();

    /// <summary>
    /// Walks one touch around a circle of radius r centred on (x,y) in 5-degree steps, one frame
    /// per step. sin(t + π/2) is cos t, so the drag starts at (x+r, y). With to = 90 it ends at (x,
    /// y+r) after 19 frames. Only the first step is Began.
    /// </summary>
    static void Drag(float to, float x = 480, float y = 320, float r = 250)
    {
        for (float a = 0; a <= to; a += 5)
        {
            float t = a * Mathf.PI / 180;
            Input.touches.Add(new Touch { position = new Vector2(x + r * Mathf.Sin(t + Mathf.PI / 2), y + r * Mathf.Sin(t)), phase = a == 0 ? TouchPhase.Began : TouchPhase.Moved });
            Frame();
            Input.touches.Clear();
        }
    }

    [Fact]
    public void DragRoundTheCentreTurnsTheWorldAndGravity()
    {
        var log = Play.StartLevel();
        var cam = Cam.transform;
        // A radius-4 drag and a drag around a far corner must both leave the camera unturned.
        Drag(90, 480, 320, 4);
        Drag(90, 60, 590, 20);
        Equal(Quaternion.identity, cam.rotation);
        Drag(90);
        True(Up.x > 0.5f);
        var a = Up;
        Frame();
        // One frame later, gravity is the camera's new up reversed and scaled by 15.
        Near(-a * 15, Physics.gravity);
        a = Up;
        Frames(10);
        var b = Up;
        Frames(10);
        float first = Vector3.Cross(a, b).z, second = Vector3.Cross(b, Up).z;
        // Both turns are negative, and the first is more than 1.5 times the second, so the turn
        // keeps going after release and slows down.
        True(first < 1.5f * second && second < 0);
        Plump.transform.position = V(2, 3);
        Body.angularVelocity = V(0, 0, 10);
        Frames(60);
        // The camera follows the ball at z -10.
        Near(V(2, 3, -10), cam.position);
        Contains(VERY_FAST, log);
        Raise(POWERUP_ESPINHOS);
        Raise(SUJA_BOCA);
        log.Clear();
        Frames(95);
        Empty(log);
        Frames(10);
        // After the spikes and SUJA_BOCA, 95 quiet frames pass, then only ANGRY follows.
        Equal(ANGRY, log.Distinct().Single());
        // PAUSE_CLOSED makes the ball dynamic again before each event. Each listed event must make
        // the ball kinematic and stop the drag from turning the camera.
        foreach (var e in new[] { PAUSE, STOP_TIMER, END_LEVEL_MENU, HIT, TRY_AGAIN })
        {
            Raise(PAUSE_CLOSED);
            False(Body.isKinematic);
            Raise(e);
            var r = cam.rotation;
            Drag(90);
            True(Body.isKinematic);
            Equal(r, cam.rotation);
        }
    }

    [Fact]
    public void ClockCountsDownHoldsOnPauseAndRunsOut()
    {
        var log = Play.StartLevel();
        var text = Gui.timerText;
        Frames(75);
        Equal("57", text.text);
        foreach (var e in new[] { PAUSE, STOP_TIMER })
        {
            Raise(e);
            Frames(100);
            Equal("57", text.text);
            Raise(PAUSE_CLOSED);
        }
        Frames(47, 1);
        Equal("10", text.text);
        DoesNotContain(LAST_SECONDS, log);
        Frames(10, 1);
        Equal("0", text.text);
        // LAST_SECONDS is raised once on the way from 10 to 0. HIT and TIME_OVER follow once each.
        Single(log, LAST_SECONDS);
        Frames(3, 1);
        Single(log, HIT);
        Single(log, TIME_OVER);
        Play.NewRun();
        while (Engine.Scenes.Count < 34) Engine.Scenes.Add(Engine.Scenes[1]);
        Load(33);
        Frames(4, 0.25f);
        Equal("FPS: 4", Gui.text.text);
        Frames(8, 0.125f);
        Equal("FPS: 8", Gui.text.text);
        Raise(PAUSE_CLOSED);
        Frame();
        // On this level the clock stays blank until the pipe is tapped, then starts at 99.
        Equal("", Gui.timerText.text);
        Play.Tap(Pipe.transform.position);
        Frames(55);
        Equal("99", Gui.timerText.text);
    }

    [Fact]
    public void BallEatsCandiesAndStarsAndPullsFaces()
    {
        Play.NewRun();
        Load(1);
        var log = Play.Record();
        var face = Plump.GetComponent<FaceManager>();
        // Adds a priority-2 face for MOLA that shows mouth 9 for one second.
        face.faces = face.faces.Append(new Face { name = "mola", mouth = 9, duration = 1, eventType = MOLA, priority = 2 }).ToArray();
        var candy = Scenes.Candy("candy", V(0, 2), FACE_FELIZ).GetComponent<Candy>();
        candy.eventMorde = PISCA;
        var bits = candy.transform.GetChild(0);
        var tongue = Obj("Tongue", Zero, Plump).AddComponent<AnimationEvent>();
        tongue.mesh = On<Renderer>(tongue);
        tongue.anim = On<Animation>(tongue);
        tongue.trigger = SUJA_BOCA;
        Frames(30);
        log.Clear();
        foreach (var star in Stars) Trigger(Ball, Col(star));
        Trigger(Ball, Col(candy.gameObject));
        Frames(2);
        True(candy.transform.position.y < 1.5f);
        // The stars and the candy together must raise exactly this sequence.
        Equal(new[] { COME, MORDE, COME, MORDE }, log);
        Shows(face.eye, 0.25f, 0);
        Shows(face.mouth, 0.25f, 0.25f);
        Frames(30);
        // NONE entries are filtered out. The candy's eventMorde comes first, then the candy's own
        // event.
        Equal(new[] { PISCA, FACE_FELIZ }, log.Skip(4).Where(e => e != NONE));
        Same(Plump.transform, bits.parent);
        True(bits.GetComponent<ParticleEmitter>().emit);
        Shows(face.mouth, 0, 0);
        Raise(MOLA);
        Raise(MORDE);
        Frames(49);
        // MORDE raised straight after MOLA doesn't displace the MOLA mouth while it lasts.
        Shows(face.mouth, 0.25f, 0.5f);
        Frames(5);
        Shows(face.mouth, 0, 0);
        Raise(SUJA_BOCA);
        Frame();
        Raise(MOLA);
        Frame();
        // Once SUJA_BOCA has been raised, MOLA no longer changes the mouth.
        Shows(face.mouth, 0, 0);
        Raise(END_LEVEL_MENU);
        Equal("1400", Gui.scoreText.text);
    }

    [Fact]
    public void PickupsGiveBubbleAndSpikesUntilTheirTimeRunsOut()
    {
        var log = Play.StartLevel();
        var bolha = Plump.AddComponent<Bolha>();
        bolha.plumpBody = Body;
        bolha.eventTrigger = BOLHA;
        bolha.eventClose = BOLHA_OFF;
        bolha.bolhaRenderer = Part(Plump);
        bolha.bubbleExplode = Particles(Plump);
        bolha.som = Plump.AddComponent<AudioSource>();
        var spikes = Plump.AddComponent<PowerUpEspinhos>();
        spikes.plumpCollider = Plump.GetComponent<SphereCollider>();
        spikes.plumpMaterial = new PhysicMaterial();
        spikes.espinhosMaterial = new PhysicMaterial();
        spikes.espinhos = Part(Plump);
        spikes.eventTrigger = POWERUP_ESPINHOS;
        spikes.eventClose = POWERUP_ESPINHOS_OFF;
        spikes.som = bolha.som;
        spikes.fx = Plump.AddComponent<HitFX>();
        spikes.fx.curves = Squash();
        spikes.fx.angleParent = Pt(0, 0);
        spikes.fx.angleChildren = Pt(0, 0);
        var timer = Text("PowerUpTimer");
        On<PowerUpTimer>(timer);
        var wall = Obj("Wall", Zero).AddComponent<Collider>();
        var plank = Add<Tabua>();
        plank.transform.parent = wall.transform;
        plank.woodParticle = Particles(plank.gameObject);
        plank.som = On<AudioSource>(plank);
        var bubble = Scenes.Candy("bolha", Zero, BOLHA);
        var spiky = Scenes.Candy("powerUpEspinhos", Zero, POWERUP_ESPINHOS);
        Frame();
        log.Clear();
        Trigger(Ball, Col(bubble));
        Frames(15);
        Equal(new[] { MORDE, NONE, BOLHA }, log);
        True(bolha.bolhaRenderer.enabled);
        Equal("9", timer.text);
        Body.velocity = V(5, -3, 2);
        Frame();
        // Under the bubble, x 5 and y -3 are cut to 1 and -1, and z 2 is left alone.
        Equal(V(1, -1, 2), Body.velocity);
        Raise(PAUSE);
        Frames(100);
        // The bubble's countdown doesn't run during the 100 paused frames.
        Equal("8", timer.text);
        Raise(PAUSE_CLOSED);
        Frames(399);
        Single(log, BOLHA_OFF);
        False(bolha.bolhaRenderer.enabled);
        True(bolha.som.isPlaying);
        Raise(BOLHA_OFF);
        // Raising BOLHA_OFF again bursts one particle.
        Equal(1, bolha.bubbleExplode.particleCount);
        log.Clear();
        Trigger(Ball, Col(spiky));
        Frames(15);
        Equal("16", timer.text);
        Same(spikes.espinhosMaterial, Ball.material);
        Equal(0.4f, spikes.plumpCollider.radius);
        Trigger(Ball, Col(Spike));
        Collide(Ball, wall, Zero, Vector3.one);
        Collide(Ball, Col(plank.gameObject), Zero, Vector3.one);
        Frame();
        DoesNotContain(HIT, log);
        Equal(20, Physics.gravity.magnitude, 3);
        Equal(1, plank.woodParticle.particleCount);
        // With spikes on, the spike trigger and the wall collisions raise no HIT. Gravity reads
        // 20, and the plank breaks into one particle and leaves the wall.
        Equal(0, wall.transform.childCount);
        Frames(750);
        Equal(new[] { BOLHA_OFF, POWERUP_ESPINHOS_OFF, HIT }, log.Skip(3).Take(3));
        Equal(15, Physics.gravity.magnitude, 3);
        // When the spikes run out, gravity returns to 15 and the collider radius returns to 0.36.
        Equal(0.36f, spikes.plumpCollider.radius);
        Engine.Load(0);
        Single(GameGUI.GAME_EVENT.GetInvocationList());
    }

    [Fact]
    public void SpikesBurstTheBallAndTheSameLevelStartsAgain()
    {
        var log = Play.StartLevel(2);
        var burst = Plump.GetComponent<ExplodePlump>();
        log.Clear();
        Trigger(Ball, Col(Spike));
        False(Plump.GetComponent<Renderer>().enabled);
        All(burst.targets2, p => False(p.isKinematic));
        Frame();
        // One spike hit raises HIT, both power-up off events and a second HIT within a frame.
        Equal(new[] { HIT, BOLHA_OFF, POWERUP_ESPINHOS_OFF, HIT }, log);
        Equal(1, burst.particles.particleCount);
        Frames(51);
        Equal(TRY_AGAIN, log.Last());
        var old = Plump;
        Frames(26);
        NotSame(old, Plump);
        // After TRY_AGAIN a new ball exists, and the loaded level is still 2.
        Equal(2, Application.loadedLevel);
    }

    [Fact]
    public void LasersEnemiesAndPlatformsCycleAndHoldWhilePaused()
    {
        var log = Play.StartLevel();
        var laser = Add<Laser>("laser");
        laser.laser = On<Renderer>(laser);
        laser.sensor = Col(laser.gameObject);
        laser.luz1 = laser.luz2 = Pt(0, 0);
        laser.durationON = 1;
        laser.durationOFF = 0.5f;
        laser.state = true;
        var enemy = Add<EnemyMovement>();
        enemy.path = new[] { Pt(0, 0), Pt(4, 0), Pt(4, 3) };
        enemy.speed = 3;
        enemy.closeEvent = HIT;
        var platform = Add<RotatePlatform>();
        platform.angle = platform.speed = 1;
        (float, Vector3, Quaternion) Now() => (laser.timer, enemy.transform.position, platform.transform.rotation);
        Frames(25);
        Equal(0.5f, laser.luz1.localScale.x, 2);
        Near(V(1.2f, 0.9f), enemy.transform.position);
        var held = Now();
        Raise(PAUSE);
        Frames(50);
        // The laser timer, the enemy position and the platform rotation all stay the same across
        // 50 paused frames.
        Equal(held, Now());
        Raise(PAUSE_CLOSED);
        Frames(27);
        NotEqual(held.Item3, platform.transform.rotation);
        False(laser.sensor.enabled || laser.laser.enabled);
        Equal(0.04f, laser.luz2.localScale.x, 3);
        Trigger(Ball, laser.sensor);
        Frames(26);
        True(laser.sensor.enabled && laser.laser.enabled);
        DoesNotContain(HIT, log);
        Trigger(Ball, laser.sensor);
        // The sensor raises HIT only while the laser is on.
        Contains(HIT, log);
        var at = enemy.transform.position;
        Frames(10);
        // HIT is the enemy's closeEvent, so it stops moving.
        Equal(at, enemy.transform.position);
        Engine.Load(0);
        Single(GameGUI.GAME_EVENT.GetInvocationList());
    }

    [Fact]
    public void SpringsSpeedTheBallAndKnocksSquashAndSound()
    {
        var log = Play.StartLevel();
        var spring = Add<SoundHit>("speedUp").gameObject;
        var knock = spring.AddComponent<AudioSource>();
        knock.clip = new AudioClip { length = 0.1f };
        var bumper = Add<HitFX>();
        bumper.targetTag = "Player";
        bumper.curves = Squash();
        bumper.speed = 2;
        bumper.relativeToImpactForce = true;
        bumper.angleParent = Pt(0, 0);
        bumper.angleChildren = Pt(0, 0);
        bumper.som = On<AudioSource>(bumper);
        bumper.som2 = On<AudioSource>(Pt(0, 0));
        Plump.AddComponent<OnCollideSound>().collisionSoundPrefab = Obj("Knock", Zero);
        Frames(60);
        Body.velocity = V(3, 4);
        Collide(Ball, Col(spring), Zero, V(0, 1));
        // The spring collision multiplies velocity (3,4) by 2.8, taking the speed from 5 to 14.
        Near(V(8.4f, 11.2f), Body.velocity);
        Single(log, MOLA);
        Equal(1, Plump.GetComponent<Coletor>().particulasMola.particleCount);
        True(knock.isPlaying);
        var hitter = Col(bumper.gameObject);
        Collide(hitter, Ball, Zero, V(0, 4));
        Equal(0.36f, bumper.som.volume, 3);
        Frames(4);
        Collide(hitter, Ball, Zero, V(0, 9));
        Frame();
        Near(V(1.072f, 0.928f, 1), bumper.angleParent.localScale);
        Frames(20);
        Near(Vector3.one, bumper.angleParent.localScale);
        var wall = Obj("Tabua", Zero).AddComponent<Collider>();
        Collide(hitter, wall, Zero, V(0, 10));
        False(bumper.som2.isPlaying);
        wall.name = "Wall";
        Collide(hitter, wall, Zero, V(0, 10));
        // The second sound plays for an object named "Wall" but not for one named "Tabua".
        True(bumper.som2.isPlaying);
        Collide(hitter, Ball, Zero, V(0, 9));
        Equal(1, bumper.som.volume);
        False(knock.isPlaying);
        Collide(Col(spring), wall, Zero, V(0, 1));
        True(knock.isPlaying);
        Plump.transform.position = V(3, -2);
        Body.velocity = V(5, 0);
        Collide(Ball, wall, Zero, V(0, 1));
        Body.velocity = V(-5, 0);
        Collide(Ball, wall, V(3.4f, -2), V(0, 1));
        // Of the two wall collisions, only one leaves a Knock child. It sits at the contact point
        // (3.4,-2).
        Near(V(3.4f, -2), Plump.transform.GetComponentsInChildren<Transform>().Single(t => t.name == "Knock").position);
    }
}
