/*
 * Tests individual game components by building each on a bare object with the Add helper, running
 * the simulated engine frame by frame, and checking transforms, materials, meshes, raised events
 * and audio sources. Each test begins with Play.NewRun, so static state from earlier tests is
 * reset. Play.Record collects every event raised on GameGUI.GAME_EVENT. Touch and Engine.Frames
 * are the only ways time and input move forward.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using static EventType;
using static Play;

public class PiecesTests
{
    /// <summary>
    /// Every instance adds its transform to the shared made list when it wakes, so the swipe test
    /// can find the wind puffs it spawns by index. That test clears the list first.
    /// </summary>
    class Puff : MonoBehaviour
    {
        public static readonly List<Transform> made = new();
        void Awake() => made.Add(transform);
    }

    /// <summary>
    /// Runs the configuration delegate while the new object is inactive and activates the object
    /// only afterwards, so the component sees its configured fields when it comes alive. The object
    /// is named "o", sits at the origin and goes under parent when one is given.
    /// </summary>
    static T Add<T>(Action<T> set = null, GameObject parent = null) where T : Component, new()
    {
        var go = Scenes.Obj("o", Vector3.zero, parent);
        go.active = false;
        var c = go.AddComponent<T>();
        set?.Invoke(c);
        go.active = true;
        return c;
    }

    /// <summary>
    /// The value of the assignment is the new mesh, so callers get the mesh that now sits in the
    /// filter. It has two vertices, uv y values 0 and 1, and default colours.
    /// </summary>
    static Mesh Tri(Component c) => c.gameObject.AddComponent<MeshFilter>().mesh = new Mesh { vertices = new Vector3[2], uv = new[] { new Vector2(1, 0), new Vector2(0, 1) }, colors = new Color[2] };

    /// <summary>
    /// The touch lasts for exactly one frame. Clearing it afterwards means the next frame sees no
    /// finger unless another Touch call adds one.
    /// </summary>
    static void Touch(float x, float y, TouchPhase phase = TouchPhase.Moved)
    {
        Input.touches.Add(new Touch { position = new Vector2(x, y), phase = phase });
        Engine.Frame();
        Input.touches.Clear();
    }

    [Fact]
    public void EventPiecesActOnTheirEvents()
    {
        Play.NewRun();
        var events = Play.Record();
        var alpha = Add<AlphaEvent>(a => { a.fade = Add<Renderer>(); a.fadeInTrigger = START; a.fadeSpeed = 4; });
        var onOff = Add<AtivatorEvent>(a => { a.eventOn = PAUSE_CLOSED; a.eventOff = PAUSE; }).gameObject;
        var world = Add<ChangePhysicsEvent>(c => { c.worldMaterial = new PhysicMaterial(); c.friction = 0.1f; c.eventTrigger = BOLHA; }).worldMaterial;
        var fade = Add<FadeEvent>(f => { f.fade = Add<Renderer>(); f.fadeInTrigger = PAUSE; f.fadeOutTrigger = PAUSE_CLOSED; f.fadeSpeed = 2; }).fade;
        Add<DestroyEvent>(d => d.destroyEvent = EXPLODE, fade.gameObject);
        HitFXevent Fx(bool loop) => Add<HitFXevent>(h => { h.curves = new[] { new HitCurve { curve = new AnimationCurve(new Keyframe(0, 0), new Keyframe(1, 1)), eixos = Vector3.right } };
            h.speed = 2; h.eventTrigger = MOLA; h.endEvent = SUJA_BOCA; h.loop = loop; h.stopInTheEnd = !loop; });
        Fx(true);
        var holding = Fx(false).transform;
        Add<TimerEvent>(t => { t.duration = 0.5f; t.eventType = PISCA; t.closeEvent = STOP_TIMER; });
        var slide = Add<TranslateEvent>(t => { t.deslocation = Vector3.up * 2; t.eventTrigger = START; }).transform;
        Add<TranslateEvent>(t => { t.eventTrigger = START; t.autoDestroy = true; }, fade.gameObject);
        Engine.Frames(5);
        // Counted after five frames, once every component here has subscribed. The later checks
        // compare against this number.
        int listeners = GameGUI.GAME_EVENT.GetInvocationList().Length;

        Raise(START, PAUSE, MOLA);
        Engine.Frames(10);
        Assert.False(onOff.active);
        Assert.Equal(1.2f, slide.localPosition.y, 3);

        Engine.Frames(20);
        Assert.Equal(Vector3.zero, slide.localPosition);
        Assert.Equal(0, alpha.transform.localScale.x);
        // Both hit effects ended once each, looping or not.
        Assert.Equal(2, events.Count(e => e == SUJA_BOCA));
        // The non-looping effect stops at the curve's end value on x, so its scale x reads 2.
        Assert.Equal(2, holding.localScale.x);
        // The fade object started with two children, the DestroyEvent and the self-destroying
        // translate. Only the DestroyEvent is left.
        Assert.Equal(1, fade.transform.childCount);

        Raise(HIT, START, PAUSE_CLOSED, BOLHA);
        Engine.Frames(10);
        Assert.False(alpha.fade.enabled);
        Assert.True(onOff.active);
        Assert.Equal(0.6f, fade.material.color.a, 3);
        // Friction 0.1 lands on both dynamic and static friction, so the sum is 0.2.
        Assert.Equal(0.2f, world.dynamicFriction + world.staticFriction, 3);

        Raise(EXPLODE);
        Engine.Frames(20);
        Assert.Equal(0, fade.transform.childCount);
        Assert.False(fade.enabled);
        // Both children are gone now, and the listener count has dropped by two to match.
        Assert.Equal(listeners - 2, GameGUI.GAME_EVENT.GetInvocationList().Length);
        Assert.Equal(2, events.Count(e => e == PISCA));
        Raise(STOP_TIMER);
        Engine.Frames(60);
        // STOP_TIMER froze the PISCA count at 2, while the looping effect keeps raising SUJA_BOCA.
        Assert.Equal(2, events.Count(e => e == PISCA));
        Assert.True(events.Count(e => e == SUJA_BOCA) > 3);
        Engine.Load(0);
        Assert.Single(GameGUI.GAME_EVENT.GetInvocationList());
    }

    [Fact]
    public void DressingMovesAsItsFieldsSay()
    {
        Play.NewRun();
        Application.loadedLevel = 17;
        var cam = Add<Camera>(c => { c.transform.position = new Vector3(4, 2, -10); c.transform.Rotate(new Vector3(0, 0, 90)); });
        var view = cam.gameObject.AddComponent<ViewportManager>();
        // A second camera is assigned on purpose. After some frames the manager holds the one on
        // its own object.
        view.CAM = Add<Camera>();
        var follower = Add<Paralax>(p => { p.cam = cam.transform; p.speed = 0.5f; p.offset = Vector3.forward; p.gameObject.AddComponent<Up>().cam = cam.transform; }).transform;
        var cloud = Add<Cloud>(c => { c.transform.localPosition = new Vector3(0.695f, 0, 0); c.gameObject.AddComponent<Rotator>().eixo = new Vector3(0, 0, 0.9f); }).transform;
        Transform Platform(bool reverse) => Add<RotatePlatform>(p => { p.speed = 5; p.delay = 1; p.angle = 90; p.reverse = reverse; }).transform;
        var turn = Platform(false);
        var back = Platform(true);
        var wave = Add<Wave>(w => { w.dir = Vector3.up; w.speed = Mathf.PI; w.scale = 2; }).transform;
        var tilt = Add<WaveAngle>(w => { w.eixo = new Vector3(0, 0, 90); w.speed = Mathf.PI; w.scale = 1; w.startTime = 0.5f; }).transform;
        var body = Add<RadomForce>(r => r.gameObject.AddComponent<SetCenterOfMass>().pos = Vector3.up).gameObject.AddComponent<Rigidbody>();
        var outline = Scenes.Text("Outline", Scenes.Text("Score").gameObject);
        outline.gameObject.AddComponent<Contorno>();
        outline.transform.parent.GetComponent<TextMesh>().text = "7";
        Mesh tile = null, plump = null;
        // UVtile maps each uv y to (tile + y) / nTiles. With tile 1 and 4 tiles, y 0 becomes 0.25
        // and y 1 becomes 0.5.
        Add<UVtile>(t => { tile = Tri(t); t.nTiles = 4; t.tile = 1; t.gameObject.AddComponent<SetVertexColor>().cor = new Color(0, 1, 0); });
        Renderer Plump(bool hat) => Add<PlumpColor>(p => { plump = Tri(p.corpo = Add<Renderer>()); p.chapeu = Add<Renderer>(r => r.enabled = !hat); }).chapeu;
        var hatOn = Plump(true);
        var candy = Add<SelectCandy>(s => { s.candy = new[] { new Mesh() }; s.mfilter = Add<MeshFilter>(); });
        var theme = Add<MudaTema>(m =>
        {
            m.cenario = new Material();
            m.particula = new Material();
            m.textura = m.texturaParticula = m.bkgTexture = new Texture();
            m.worldMaterial = new PhysicMaterial();
            m.bkg = Add<Renderer>();
        });
        // MudaTema has already applied its texture and physics material when activated, before any
        // frame runs.
        Assert.All(new[] { theme.cenario, theme.particula, theme.bkg.material }, m => Assert.Same(theme.textura, m.mainTexture));
        Assert.Equal(0, theme.worldMaterial.dynamicFriction + theme.worldMaterial.staticFriction);

        Engine.Frames(25);
        Assert.Same(cam, view.CAM);
        Assert.Equal(new[] { 0.25f, 0.5f }, tile.uv.Select(v => v.y));
        Assert.All(tile.colors, c => Assert.Equal(new Color(0, 1, 0), c));
        // The body colour must be one of six fixed colours, and both vertices get the same one.
        Assert.Contains(plump.colors[0], new[] { new Color(1, 0.4f, 0), new Color(0.5f, 0.8f, 0.3f), new Color(0, 0.45f, 1), new Color(1, 0.2f, 1), new Color(0.95f, 0.7f, 0.1f), new Color(1, 0, 0) });
        Assert.Equal(plump.colors[0], plump.colors[1]);
        Assert.True(hatOn.enabled);
        Assert.Same(candy.candy[0], candy.mfilter.mesh);
        Assert.Equal(Vector3.up, body.centerOfMass);
        Assert.Equal(new Vector3(-2, -1, 6), follower.localPosition);
        Assert.Equal(1, (follower.rotation * Vector3.forward).x, 3);
        Assert.Equal("7", outline.text);
        Assert.True(cloud.localPosition.x < -0.69f);
        Assert.Equal(2, wave.localPosition.y, 3);
        Assert.Equal(1, tilt.up.x, 3);
        Assert.Equal(-1, cloud.up.x, 3);

        Engine.Frames(55);
        Assert.Equal(-1, turn.right.z, 3);
        Assert.Equal(1, back.right.z, 3);
        // No random force has been applied after 80 frames. One has been applied by 105 frames.
        Assert.Equal(Vector3.zero, body.velocity);
        Engine.Frames(25);
        Assert.NotEqual(Vector3.zero, body.velocity);

        Application.loadedLevel = 33;
        var hatOff = Plump(false);
        Engine.Frame();
        Assert.False(hatOff.enabled);
    }

    [Fact]
    public void SwipeBlowsThePandaOncePerPress()
    {
        Play.NewRun();
        Puff.made.Clear();
        var body = Scenes.Obj("Panda", new Vector3(1, 2, 0)).AddComponent<Rigidbody>();
        body.velocity = new Vector3(4, -6, 0);
        var wind = Add<Wind>(w =>
        {
            w.cam = Add<Camera>();
            w.panda = body.transform;
            w.windParticle = Add<Puff>().gameObject;
            w.text = Scenes.Text("FPS");
            w.sons = new[] { new AudioClip { length = 1 } };
            w.tocador = new[] { Add<AudioSource>(), Add<AudioSource>() };
        });
        var sources = wind.tocador;
        // The first source is busy with a long clip, so Wind is expected to leave it alone.
        var busy = sources[0].clip = new AudioClip { length = 9 };
        sources[0].Play();

        Touch(480, 320, TouchPhase.Began);
        // A move of 3 by 12 pixels from the press point doesn't change the velocity.
        Touch(483, 332);
        Assert.Equal(-6, body.velocity.y);
        Touch(480, 333);
        Touch(480, 400);
        // The first blow in this press replaces velocity y (-6) with 7 and keeps x. The later move
        // to 400 in the same press isn't expected to blow again.
        Assert.Equal(new Vector3(4, 7, 0), body.velocity);
        Assert.Equal(body.transform.position, Puff.made[1].position);
        Assert.Same(busy, sources[0].clip);
        Assert.False(sources[1].isPlaying);

        Touch(480, 320, TouchPhase.Began);
        // A new press swiped 200 pixels to the right. Speed becomes 14, and the new puff points
        // along +x.
        Touch(680, 320);
        Assert.Equal(14, body.velocity.magnitude, 3);
        Assert.Equal(1, Puff.made[2].up.x, 3);
        Assert.True(sources[1].isPlaying);
        Assert.Same(wind.sons[0], sources[1].clip);

        Engine.Frames(45);
        Assert.Equal("FPS: 51", wind.text.text);
    }
}
