using UnityEngine;

public class FadeEvent : MonoBehaviour {

	public EventType fadeInTrigger;
	public EventType fadeOutTrigger;
	public int state=0;
	public Renderer fade;
	
	public float fadeSpeed;
	float fadeTimer;
	float fadeLastAlpha=0;
	
	public void EventListener(EventType eventType)
	{
		if(eventType==EventType.NULL) return;
		else if(fadeInTrigger==eventType) {
			state=1;
			// The renderer must be turned on before fading in; fading out turns it off again when
			// finished.
			fade.enabled=true;
		}
		else if(fadeOutTrigger==eventType) {
			state=2;
		}
	}
	
	void Start () {
		GameGUI.GAME_EVENT+=EventListener;
	}

	void OnDestroy () {
		GameGUI.GAME_EVENT-=EventListener;
	}
	
	bool SetFadeAlpha(float alpha)
	{
		// fadeTimer is set back to 0 in the idle state, so each later fade starts from 0 and takes
		// its full time.
		fadeTimer+=Time.deltaTime*fadeSpeed;
		// Only alpha changes; the colour stays black and goes from the last finished alpha to the
		// target.
		fade.material.color=Color.Lerp(new Color(0,0,0,fadeLastAlpha),new Color(0,0,0,alpha),fadeTimer);
		return (fadeTimer >= 1);
	}
	
	void Update () {
		switch(state)
		{
			case 0:
			fadeTimer=0.0f;
			break;
			
			case 1:
			//fade in
			if(SetFadeAlpha(1)) {
				fadeLastAlpha=1;
				state=0;
			}
			break;
			
			case 2:
			//fade out
			if(SetFadeAlpha(0)) {
				// fadeinzin feito... agora pode ficar sem o fade
				fade.enabled=false;
				fadeLastAlpha=0;
				state=0;
			}
			break;
		}
	}
}
