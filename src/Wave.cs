/*
 * Bobs the object along dir around its starting local position with a sine wave, and stops when
 * closeEvent arrives through GameGUI.GAME_EVENT.
 */
using UnityEngine;

public class Wave : MonoBehaviour
{

    public Vector3 dir;
    public float speed;
    public float scale;
    public float startTime;
    Vector3 startPos;
    public EventType closeEvent;
    Transform myTransform;

    public void EventListener(EventType eventType)
    {
        if (eventType == EventType.NULL) return;

        if(eventType== closeEvent)
        {
            // Disabling halts Update and leaves the object wherever it is in the swing.
            enabled=false;
        }

    }

    void Start()
    {
        GameGUI.GAME_EVENT += EventListener;

        startPos = transform.localPosition;
        myTransform = transform;
    }

    void OnDestroy()
    {
        GameGUI.GAME_EVENT -= EventListener;
    }

    // Update is called once per frame
    void Update()
    {

        // startTime is a phase in radians. With speed 2 and scale 0.5, the offset swings from -0.5
        // to 0.5 times dir, one cycle every π seconds.
        myTransform.localPosition = startPos + dir * Mathf.Sin(Time.time * speed + startTime) * scale;

    }
}
