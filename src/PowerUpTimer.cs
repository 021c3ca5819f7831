using UnityEngine;

/// <summary>
/// Counts down the active power-up: BOLHA starts it at 8 seconds and POWERUP_ESPINHOS at 15. The
/// component disables itself when idle, so Update runs only while counting. At zero it raises both
/// OFF events, and its own listener then hides the text.
/// </summary>
public class PowerUpTimer : MonoBehaviour {

	private TextMesh text;
	private float powerUpTimer;
	
	public void EventListener(EventType eventType){
		
		if(eventType==EventType.NONE){
			return;
		}
		
		if(eventType == EventType.BOLHA){
			text.renderer.enabled=true;
			powerUpTimer=8.0f;
			// (int) truncates the value, so 8.0 shows 9 and 0.3 shows 1.
			text.text=""+((int)(powerUpTimer+1.0f));
			enabled=true;
		}
		
		if(eventType == EventType.POWERUP_ESPINHOS){
			text.renderer.enabled=true;
			powerUpTimer=15.0f;
			text.text=""+((int)(powerUpTimer+1.0f));
			enabled=true;
		}
		
		if(eventType == EventType.BOLHA_OFF || eventType == EventType.POWERUP_ESPINHOS_OFF){
			text.renderer.enabled=false;
			enabled=false;
		}
		
	}
	
	void Start () {
		GameGUI.GAME_EVENT +=EventListener;
		
		text = GetComponent<TextMesh>();
		text.renderer.enabled=false;
		enabled=false;
	}

	void OnDestroy () {
		GameGUI.GAME_EVENT -=EventListener;
	}
	
	// Update is called once per frame
	void Update () {
		// The text is written before the decrement, so it shows the previous frame's time.
		text.text=""+((int)(powerUpTimer+1.0f));
		if(!GameGUI.TIMER_PAUSED){
			powerUpTimer-= Time.deltaTime;
		}
		
		if(powerUpTimer<0.0f){
			GameGUI.GAME_EVENT(EventType.BOLHA_OFF);
			GameGUI.GAME_EVENT(EventType.POWERUP_ESPINHOS_OFF);
			enabled=false;
		}
	}
}
