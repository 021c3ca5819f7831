/*
 * Plays sounds for game events. Every AudioEvent whose eventType matches the raised event plays
 * its source, so one event can trigger several sounds.
 */
using UnityEngine;
using System;

[Serializable]
public class AudioEvent{
	public AudioSource audio;
	public EventType eventType;
}

public class SoundEvent : MonoBehaviour {

	
	public AudioEvent[] audios;
	
	public void EventListener(EventType eventType){
		if(eventType == EventType.NONE){
			return;
		}
		
		for(int x = 0; x < audios.Length ; x ++){
			if(audios[x].eventType==eventType){
				audios[x].audio.Play();
			}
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
	
	}
}
