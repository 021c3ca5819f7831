/*
 * Slides an object into its placed position when a chosen game event fires. Start shifts the
 * object away by deslocation, records both points, subscribes to GameGUI.GAME_EVENT and disables
 * itself so Update idles. A matching event re-enables it, and Update lerps the object back to its
 * original spot, optionally destroying it at the end.
 */
using UnityEngine;

public class TranslateEvent : MonoBehaviour
{
    public EventType eventTrigger;
    public Vector3 deslocation;

    float progress;
    Vector3 startPosition;
    Vector3 deslocationPosition;
    public bool autoDestroy;
    // Use this for initialization
    void Start()
    {
        startPosition =transform.localPosition;
        transform.localPosition += deslocation;
        deslocationPosition = transform.localPosition;
        GameGUI.GAME_EVENT += EventListener;
        enabled=false;
    }

    void OnDestroy()
    {
        GameGUI.GAME_EVENT -= EventListener;
    }

    public void EventListener(EventType eventType) 
    {
        if (eventType == EventType.NULL) return;
        if (eventTrigger==eventType)
        {
            enabled=true;
        }
    }

    // Update is called once per frame
    void Update()
    {

        // Progress grows by 2 per second, so the slide lasts half a second.
        progress += Time.deltaTime * 2;
        if (progress < 1f)
        {
            transform.localPosition =  Vector3.Lerp(deslocationPosition, startPosition, progress);
        }
        else
        {
            transform.localPosition = startPosition;
            if(autoDestroy)
            {
                Destroy(gameObject);
            }
            enabled=false;
        }


    }
}
