/*
 * Animates a popup that is hidden at Awake. It grows from zero to its authored scale when
 * eventTypeOpen arrives, and it shrinks when any listed close event arrives. The listener only
 * sets the shared opening flag and picks the follow-up event; Update does the scaling with two
 * progress counters, resetting one while the other runs. Once the scale falls below 0.15, the
 * window and its children are deactivated and the follow-up event is broadcast.
 */
using UnityEngine;

/// <summary>
/// Pairs a closing trigger with the event to broadcast once that close finishes.
/// </summary>
[System.Serializable]
public class EventGroup
{
    public EventType eventTypeClose;
    public EventType eventTypeWhenClose;
}

public class WinManager : MonoBehaviour {
    public EventType eventTypeOpen;

    public EventGroup[] eventTypeClose;
    EventType eventTypeWhenClose;
    Vector3 startScale;
    Transform[] go;

    bool opening;

    float closeWinSpeed;
    float openWinSpeed;

    public void EventListener(EventType eventType)
    {
        if (eventType == EventType.NULL) return;

        if(eventType ==eventTypeOpen) 
        {
            gameObject.active = true;
            transform.localScale = Vector3.zero;
            opening=true;

            for (int i = 0; i < go.Length; i++) go[i].gameObject.active = true;

        }
        // The close checks run after the open check, so an event listed both ways ends up closing.
        // If several entries match, the last entry's follow-up wins.
        for (int i = 0; i < eventTypeClose.Length; i++)
        {
            if (eventType == eventTypeClose[i].eventTypeClose)
            {
                opening = false;
                eventTypeWhenClose = eventTypeClose[i].eventTypeWhenClose;
            }

        }
      
       

    }

    void Awake()
    {
        GameGUI.GAME_EVENT += EventListener;
        startScale = transform.localScale ;
        gameObject.active = false;

        go = transform.GetComponentsInChildren<Transform>();

        for (int i = 0; i < go.Length; i++) go[i].gameObject.active = false;

      

    }	

    void OnDestroy()
    {
        GameGUI.GAME_EVENT -= EventListener;
    }

    
    // Update is called once per frame
    void Update ()
    {
	    if(opening)
        {
            transform.localScale = Vector3.Lerp(Vector3.zero, startScale, openWinSpeed);
            closeWinSpeed = 0;
            // Opening eases out. The rate is 3 per second until progress passes 0.625, then falls:
            // 2 at 0.75, 1 at 0.875, and near 0 as progress reaches 1.
            openWinSpeed+= Time.deltaTime * (3 - Mathf.Clamp(openWinSpeed*8 -5, 0, 3));

            Vector3 sc = transform.localScale;
            if(sc.x>0.15f)
            {
                gameObject.active = true;

            }


        }
        else
        {
            closeWinSpeed += Time.deltaTime * 3;
            openWinSpeed = 0;
            transform.localScale = Vector3.Lerp(startScale, Vector3.zero, closeWinSpeed);

            // Deactivating the object stops Update, so the follow-up event is sent once per close.
            if(transform.localScale.x<0.15f)
            {
                gameObject.active = false;
                GameGUI.GAME_EVENT(eventTypeWhenClose);

                for (int i = 0; i < go.Length; i++) go[i].gameObject.active = false;
            }

        }
	}
}
