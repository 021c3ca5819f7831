/*
 * Shows a bubble when eventTrigger arrives. While the bubble is up, it drives this object's own
 * rigidbody with the plump body's velocity, clamped to ±1 on x and y. eventClose pops it with
 * particles and a sound, but only while it is up.
 */
using UnityEngine;

public class Bolha : MonoBehaviour
{
    public Rigidbody plumpBody;

    public EventType eventTrigger;
    public EventType eventClose;

    public Renderer bolhaRenderer;

    bool powerOn;

    public ParticleEmitter bubbleExplode;

    public AudioSource som;


    public void EventListener(EventType eventType)
    {
        if (eventType == EventType.NONE)
        {
            return;
        }

        if (eventTrigger == eventType)
        {
            bolhaRenderer.enabled = true;
            powerOn = true;
            rigidbody.angularDrag = 1;
        }

        if (eventClose == eventType && powerOn)
        {
            bubbleExplode.Emit();
            bolhaRenderer.enabled = false;
            powerOn = false;
            // Restores the drag that activation changed; 0.05 is Unity's default angular drag.
            rigidbody.angularDrag = 0.05f;
            som.Play();
        }
    }

    // Use this for initialization
    void Start()
    {
        GameGUI.GAME_EVENT += EventListener;

        bolhaRenderer.enabled = false;
        powerOn = false;
    }

    void OnDestroy()
    {
        GameGUI.GAME_EVENT -= EventListener;
    }

    void FixedUpdate()
    {

        if (!plumpBody.isKinematic && powerOn)
        {
            Vector3 sv = plumpBody.velocity;
            // For example, a plump velocity of (3, -0.5, 2) becomes (1, -0.5, 2); z is copied
            // unclamped.
            sv.x = Mathf.Clamp(sv.x, -1, 1);
            sv.y = Mathf.Clamp(sv.y, -1, 1);

            rigidbody.velocity = sv;
        }
    }
}
