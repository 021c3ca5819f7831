/*
 * Destroys its game object when GameGUI.GAME_EVENT broadcasts the configured destroyEvent.
 */
using UnityEngine;

public class DestroyEvent : MonoBehaviour {

	public EventType destroyEvent;

	
	public void EventListener(EventType eventType)
	{
		if(eventType==EventType.NULL) return;
		else if(eventType==destroyEvent) Destroy(gameObject);
	}
	
	void Start () {
		GameGUI.GAME_EVENT+=EventListener;
	}

	void OnDestroy () {
		GameGUI.GAME_EVENT-=EventListener;
	}
}
