using UnityEngine;

/// <summary>
/// Raises eventType every duration seconds until closeEvent disables it.
/// </summary>
public class TimerEvent : MonoBehaviour {

	private float timer;
	
	public float duration;
	public EventType eventType;
	public EventType closeEvent;
	
	public void EventListener(EventType eventType){
		if(eventType == EventType.NONE){
			return;
		}
		
		if(eventType == closeEvent){
			enabled=false;
		}
	}
	
	void Start () {
		
		GameGUI.GAME_EVENT+=EventListener;
	}

	void OnDestroy () {
		GameGUI.GAME_EVENT-=EventListener;
	}
	
	// Update is called once per frame
	void Update () {
	
		timer+=Time.deltaTime;
		// Nothing fires while GAME_EVENT has no subscribers. The timer keeps growing and fires on
		// the first frame a listener exists.
		if(timer>duration && GameGUI.GAME_EVENT!=null){
			GameGUI.GAME_EVENT(eventType);
			timer=0.0f;
		}
	}
}
