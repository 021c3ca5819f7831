using UnityEngine;

/// <summary>
/// Blinks its renderer, toggling it every duration seconds. It starts inactive, becomes active on
/// FADE_COMPLETED, and destroys itself on PIPE_TOUCH.
/// </summary>
public class Piscador : MonoBehaviour {

	public float duration;
	private float timer;
	
	public void EventListener(EventType eventType){
		if(eventType == EventType.NONE){
			return;
		}
		
		switch(eventType){
		case EventType.PIPE_TOUCH:
			GameGUI.GAME_EVENT -= EventListener;
			Destroy(gameObject);
			break;
		case EventType.FADE_COMPLETED:
			gameObject.active=true;
			break;
		}
	}
	
	void Start () {
		// The listener is subscribed before deactivation, so events still reach it while the
		// object is inactive.
		GameGUI.GAME_EVENT += EventListener;
		gameObject.active=false;
	}

	void OnDestroy () {
		GameGUI.GAME_EVENT -= EventListener;
	}
	
	// Update is called once per frame
	void Update () {
	
		timer+=Time.deltaTime;
		if(timer>duration){
			transform.renderer.enabled = !transform.renderer.enabled;
			timer=0.0f;
		}
	}
}
