/*
 * On eventOn, deletes all PlayerPrefs and sets "1lock" to 1, so SelectLevelButton treats only
 * level 1 as unlocked.
 */
using UnityEngine;

public class ResetGameEvent : MonoBehaviour {

	public EventType eventOn;
	
	public void EventListener(EventType eventType){
		if(eventType == EventType.NONE){
			return;
		}
		
		if(eventOn==eventType){
			PlayerPrefs.DeleteAll();
			PlayerPrefs.SetInt("1lock",1);
		}
	}
	
	void Start () {
		GameGUI.GAME_EVENT+=EventListener;
	}

	void OnDestroy () {
		GameGUI.GAME_EVENT-=EventListener;
	}
}
