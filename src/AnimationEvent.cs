/*
 * Restarts the "idle" clip when the trigger event arrives, and keeps the mesh visible only while
 * the animation plays. The static LINGUA_VISIVEL flag mirrors that visibility, and a HIT event
 * stops the animation and blocks later triggers.
 */
using UnityEngine;

public class AnimationEvent : MonoBehaviour
{

    public EventType trigger;

    public Renderer mesh;
    public Animation anim;

    public bool block;

    public static bool LINGUA_VISIVEL = false;

    public void EventListener(EventType eventType)
    {
        if (eventType == EventType.NONE)
        {
            return;
        }

        if (trigger == eventType && !block)
        {

            anim.Stop();
            anim.Play("idle");

        }

        switch (eventType)
        {

            case EventType.HIT:
                anim.Stop();
                block = true;
                break;

        }

    }

    // Use this for initialization
    void Start()
    {
        GameGUI.GAME_EVENT += EventListener;

        // A static keeps its value across scene loads, so it is reset here.
        LINGUA_VISIVEL = false;
    }

    void OnDestroy()
    {
        GameGUI.GAME_EVENT -= EventListener;
    }

    // Update is called once per frame
    void Update()
    {
        if (anim.isPlaying)
        {
            mesh.enabled = true;
            LINGUA_VISIVEL = true;
        }
        else
        {
            mesh.enabled = false;
            LINGUA_VISIVEL = false;
        }
    }
}
