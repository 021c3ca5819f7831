/*
 * Shrinks this object to zero scale after a short hold once fadeInTrigger arrives, and shows its
 * renderer only while that runs. EventListener arms the effect by setting state to 1, and Update
 * then advances it each frame through SetFadeAlpha.
 */
using UnityEngine;

public class AlphaEvent : MonoBehaviour
{

    public EventType fadeInTrigger;

    public int state;

    public Renderer fade;

    public float fadeSpeed;

    float fadeTimer;

    Vector3 startScale;

    bool block;

    public void EventListener(EventType eventType)
    {
        if (eventType == EventType.NONE)
        {
            return;
        }

        if (fadeInTrigger == eventType && !block)
        {
            state = 1;
            fade.enabled = true;
            // Starting below zero holds full scale for 0.8/fadeSpeed seconds, because Lerp clamps
            // t to 0; with fadeSpeed 2 that is a 0.4 s hold followed by a 0.5 s shrink.
            fadeTimer = -0.8f;
        }

        switch (eventType)
        {

            case EventType.HIT:
                fade.enabled = false;
                state = 0;
                // After HIT the trigger branch never runs again. If fadeInTrigger is HIT itself,
                // this case undoes the fade started just above.
                block = true;
                break;

        }

    }

    void Start()
    {
        GameGUI.GAME_EVENT += EventListener;

        startScale = transform.localScale;
        fade.enabled = false;
    }

    void OnDestroy()
    {
        GameGUI.GAME_EVENT -= EventListener;
    }

    bool SetFadeAlpha(float alpha)
    {
        fadeTimer += Time.deltaTime * fadeSpeed;

        transform.localScale = Vector3.Lerp(startScale, Vector3.zero, fadeTimer);

        if (fadeTimer >= 1)
        {
            return true;
        }

        return false;
    }

    // Update is called once per frame
    void Update()
    {

        switch (state)
        {

            case 1:
                if (SetFadeAlpha(0))
                {
                    fade.enabled = false;
                    state = 0;
                }
                break;

        }

    }


}
