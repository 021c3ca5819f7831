/*
 * Turns the camera about its view axis as the player drags around the screen center, and follows
 * the target in x and y. Physics gravity points along the camera's down, so turning the view turns
 * the world's fall direction. Input turns the hidden camRot2; camRot slerps after it, and on
 * release the gap between them becomes an inertial spin that decays. LateUpdate applies camRot2
 * and follows the target. FixedUpdate sets gravity, nudges the target, and raises fastEvent on
 * fast spins. Game events switch canControl, which also sets the target's isKinematic.
 */
using UnityEngine;

public class CamControl : MonoBehaviour
{
    /// <summary>
    /// Multiplies the per-frame drag angle.
    /// </summary>
    private float rotationSpeed = 3;
    private float sensibilidade = 20f;
    /// <summary>
    /// Caps the release spin, in degrees, before it is scaled by sensibilidade.
    /// </summary>
    private float maxSpeed = 50f;
    private float desaceleracao = 3f;
    private Transform target;
    public static Camera CAM;

    private Vector2 startPoint;
    private Vector2 endPoint;
    /// <summary>
    /// Inertial spin applied at deltaAngle * sensibilidade degrees per second while nothing is
    /// touched.
    /// </summary>
    private float deltaAngle;

    private float lastDistance;

    private float targetZoom;
    private bool touchBegan;
    
    /// <summary>
    /// True on every platform except the OS X editor, which reads the mouse instead of touches.
    /// </summary>
    private bool isIphone;
    private Vector2 touchPoint;
    /// <summary>
    /// Dead-zone radius in pixels around the center: 10% of screen width from Start, then 5 after
    /// START.
    /// </summary>
    private float minDistanceFromCenter;
    private Transform camRot;
    private Transform camRot2;
    private bool canControl;
    private Vector2 screenCenter;

    private int lastTouchCount;

    public bool ShowHelpAtStart;

    private float currentGravity;

    public static SetGravityHandler SET_GRAVITY;

    private float screenHeight;

    private float fastTimer;
    private float fastAcumulador;
    private EventType fastEvent;

    /// <summary>
    /// Stores the gravity magnitude that FixedUpdate reapplies each step.
    /// </summary>
    public void SetGravity(float force)
    {
        this.currentGravity = force;
    }


    private void Update()
    {
        if (canControl)
        {
            int touchs = 0;

            if (isIphone)
            {
                touchs = Input.touchCount;
            }
            else
            {
                // The left button counts as one touch and the right button as two.
                if (Input.GetMouseButton(0))
                {
                    touchs = 1;
                }
                else if (Input.GetMouseButton(1))
                {
                    touchs = 2;
                }
            }


            float touchPointAngle = 0;

            if (touchs == 0)
            {

                // This runs only on the first frame after a drag ends. The lag between camRot2 and
                // camRot becomes the release spin: a 30° lag gives 25.5°, which is 510°/s with
                // sensibilidade 20.
                if (touchBegan)
                {
                    Vector3 deltaV = camRot2.up;
                    Vector3 deltaF = camRot.up;

                    deltaAngle = Vector2.Angle(deltaV, deltaF);
                    deltaAngle *= 0.85f;

                    deltaAngle = Mathf.Clamp(deltaAngle, 0, this.maxSpeed);

                    Vector3 cross = Vector3.Cross(new Vector3(deltaV.x, deltaV.y, 0), new Vector3(deltaF.x, deltaF.y, 0));
                    // The sign comes from the z of the cross product, so the spin keeps the drag's
                    // direction.
                    if (cross.z > 0)
                    {
                        deltaAngle *= -1;
                    }
                }


                camRot2.Rotate(Vector3.forward * deltaAngle * Time.deltaTime * sensibilidade);

                touchBegan = false;
            }
            else
            {

                int i;

                if (isIphone)
                {

                    for (i = 0; i < Input.touchCount; ++i)
                    {

                        // If the touch count changed or any touch just began, touchBegan is
                        // cleared so startPoint re-anchors at the current touch.
                        if (lastTouchCount == Input.touchCount)
                        {
                            Touch t = Input.GetTouch(i);

                            if (t.phase != TouchPhase.Began)
                            {
                                continue;
                            }
                        }

                        this.touchBegan = false;

                    }

                    this.lastTouchCount = Input.touchCount;

                    this.touchPoint = Input.GetTouch(0).position;

                }
                else
                {
                    this.touchPoint = Input.mousePosition;
                }

                float distance = Vector2.Distance(this.touchPoint, screenCenter);

                if (touchs >= 1 && distance > this.minDistanceFromCenter)
                {

                    // Touches with x at most 15% of width and y at least 81.2% of height, the
                    // top-left corner in Unity's screen coordinates, do not rotate and end the
                    // drag.
                    if (this.touchPoint.x > Screen.width * 0.15f ||
                        touchPoint.y < Screen.height - Screen.height * 0.188f)
                    {
                        if (!touchBegan)
                        {
                            // Dividing by distance makes this the unit vector from the touch
                            // toward the center.
                            this.startPoint = (this.screenCenter - this.touchPoint) / distance;
                            this.touchBegan = true;
                        }

                        // screenCenter equals this point, so endPoint uses the same direction
                        // formula. The angle on the first frame is therefore 0, and after that it
                        // is the sweep since the last frame.
                        endPoint = ((new Vector2(Screen.width * 0.5f, this.screenHeight) - this.touchPoint)).normalized;

                        touchPointAngle = Vector2.Angle(startPoint, endPoint);

                        Vector3 cross = Vector3.Cross(new Vector3(startPoint.x, startPoint.y, 0), new Vector3(endPoint.x, endPoint.y, 0));

                        if (cross.z > 0)
                        {
                            touchPointAngle *= -1;
                        }

                        this.startPoint = (this.screenCenter - this.touchPoint) / distance;

                        // Sweeps far from the center turn more. For example, 4° swept at half a
                        // screen width from center gives 4 * 1 * 3 = 12°.
                        touchPointAngle *= distance / (Screen.width * 0.5f) * this.rotationSpeed;

                        camRot2.Rotate(Vector3.forward * touchPointAngle);
                    }
                    else
                    {
                        this.touchBegan = false;
                    }

                }
                else
                {
                    this.touchBegan = false;
                }
            }
            camera.orthographicSize = Mathf.Lerp(camera.orthographicSize, targetZoom, Time.deltaTime * 5);

            // Each frame removes a fraction Time.deltaTime * 3 of the spin, about 5% per frame at
            // 60 fps.
            this.deltaAngle = Mathf.Lerp(deltaAngle, 0, Time.deltaTime * this.desaceleracao);

            // This lagging copy exists only to measure the release spin; the camera itself uses
            // camRot2.
            this.camRot.rotation = Quaternion.Slerp(camRot.rotation, camRot2.rotation, Time.deltaTime * 15);
        }
    }

    public void EventListener(EventType eventType)
    {
        if (eventType == EventType.NONE)
        {
            return;
        }

        switch (eventType)
        {

            case EventType.START:
                canControl = true;
                minDistanceFromCenter = 5;
                break;

            case EventType.END_LEVEL_MENU:
                canControl = false;
                break;

            case EventType.PAUSE:
                canControl = false;
                break;

            case EventType.PAUSE_CLOSED:
                canControl = true;
                break;

            case EventType.TRY_AGAIN:
                canControl = false;
                break;

            case EventType.STOP_TIMER:
                canControl = false;
                break;

            case EventType.HIT:
                canControl = false;
                break;

            case EventType.HELP_CLOSED:
                canControl = true;
                break;

            case EventType.SUJA_BOCA:
                // Delays fast-spin detection by 2 seconds.
                this.fastTimer = 2;
                break;

            case EventType.POWERUP_ESPINHOS:
                this.fastEvent = EventType.ANGRY;
                break;

            case EventType.POWERUP_ESPINHOS_OFF:
                this.fastEvent = EventType.VERY_FAST;
                break;

        }

        // Before the level starts, the target is not frozen or unfrozen. After it starts, the
        // target is kinematic whenever control is off.
        if (GameGUI.LEVEL_STARTED)
        {
            target.rigidbody.isKinematic = !canControl;
        }
    }

    void Start()
    {
        // target.position is read below, so ExplodePlump.PLUMP must already be set here.
        target = ExplodePlump.PLUMP;

        GameGUI.GAME_EVENT += EventListener;

        minDistanceFromCenter = Screen.width * 0.1f;

        this.screenHeight = Screen.height * 0.5f;

        screenCenter = new Vector2(Screen.width * 0.5f, this.screenHeight);

        camRot = new GameObject().transform;

        camRot.rotation = this.transform.rotation;

        camRot2 = new GameObject().transform;

        camRot2.rotation = this.transform.rotation;

        isIphone = Application.platform != RuntimePlatform.OSXEditor;

        this.targetZoom = camera.orthographicSize;

        transform.position = new Vector3(target.position.x, target.position.y, -10);

        // The listener is subscribed above, so PAUSE_CLOSED reaches this object and enables
        // control; with help, control waits for HELP_CLOSED.
        if (ShowHelpAtStart)
        {
            GameGUI.GAME_EVENT(EventType.HELP);
            canControl = false;
        }
        else
        {
            GameGUI.GAME_EVENT(EventType.PAUSE_CLOSED);
        }

        fastEvent = EventType.VERY_FAST;
    }

    void OnDestroy()
    {
        GameGUI.GAME_EVENT -= EventListener;
    }

    /// <summary>
    /// Publishes SetGravity and the camera before any Start runs, with a default gravity of 15.
    /// </summary>
    void Awake()
    {
        SET_GRAVITY = this.SetGravity;
        CAM = camera;
        currentGravity = 15;
    }

    void LateUpdate()
    {

        transform.rotation = camRot2.rotation;

        // fixedDeltaTime keeps the follow rate per frame constant; with a 0.02 step, each frame
        // closes 16% of the gap.
        this.transform.position = Vector3.Lerp(this.transform.position, 
                                                new Vector3(target.position.x, target.position.y, -10), 
                                                Time.fixedDeltaTime * 8);

    }

    void FixedUpdate()
    {        
        Physics.gravity = -this.transform.up * this.currentGravity;

        if (canControl)
        {
            target.rigidbody.AddForce(-this.transform.up * 0.1f);

            // While the cooldown has expired and angular speed exceeds about 6.7 rad/s (squared
            // 45), fastEvent is raised every step. Once such steps add up to over one second, an
            // 0.8 s cooldown starts. The accumulator is not cleared when the spin slows.
            if (fastTimer < 0)
            {
                if (target.rigidbody.angularVelocity.sqrMagnitude > 45)
                {
                    GameGUI.GAME_EVENT(this.fastEvent);

                    fastAcumulador += Time.fixedDeltaTime;

                    if (fastAcumulador > 1)
                    {
                        fastTimer = 0.8f;

                        fastAcumulador = 0;
                    }

                }
            }
            else
            {
                fastTimer -= Time.fixedDeltaTime;
            }
        }
    }
}
