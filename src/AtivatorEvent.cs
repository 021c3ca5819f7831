/*
 * Activates or deactivates this GameObject when eventOn or eventOff arrives. If both name the same
 * event, only activation happens.
 */
using UnityEngine;

public class AtivatorEvent : MonoBehaviour
{

    public EventType eventOn;
    public EventType eventOff;

    public void EventListener(EventType eventType)
    {
        if (eventType == EventType.NONE)
        {
            return;
        }

        if (eventOn == eventType)
        {
            // The static delegate still calls this method while the object is inactive, so a later
            // eventOn can reactivate it.
            gameObject.active = true;
        }
        else if (eventOff == eventType)
        {
            gameObject.active = false;
        }

    }

    // Use this for initialization
    void Start()
    {
        GameGUI.GAME_EVENT += EventListener;
    }

    void OnDestroy()
    {
        GameGUI.GAME_EVENT -= EventListener;
    }


}
