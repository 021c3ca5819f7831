/*
 * Selects a Face entry from game events and copies its eye and mouth ids into two UVframe
 * components every frame. A face holds for its duration and can only be replaced early by one of
 * equal or higher priority. When the timer runs out, the face falls back to defaultID with
 * priority 0.
 */
using UnityEngine;
using System.Collections;

public class FaceManager : MonoBehaviour {

	public UVframe eye;
	public UVframe mouth;
	
	public Face[] faces;
	public int faceID;
	public int defaultID;
	
	float timer;
	
	Hashtable tabela;
	
	int lastPriority;
	
	public void EventListener(EventType eventType)
	{
		if(eventType==EventType.NULL) return;
		else if(eventType==EventType.MOLA&&AnimationEvent.LINGUA_VISIVEL) return;
		for (int i = 0; i < faces.Length; i++)
			if(faces[i].eventType==eventType) SetFace(faces[i].name, faces[i].duration);
	}
	void Start () {
		GameGUI.GAME_EVENT+=EventListener;
		
		tabela = new Hashtable();
		for (int i = 0; i < faces.Length; i++)
			tabela.Add(faces[i].name,i);
		
	}

	void OnDestroy () {
		GameGUI.GAME_EVENT-=EventListener;
	}
	
	void Update () {
		#region ajuste erro
		faceID=Mathf.Clamp(faceID,0,faces.Length-1);
		#endregion
		// Guards the indexing when the array is empty.
		if(faces.Length>0){
		eye.id=faces[faceID].eye;
		mouth.id=faces[faceID].mouth;
		}

		if(timer>0) timer-=Time.deltaTime;
		else {
			faceID=defaultID;
			lastPriority=0;
		}
	}
	void SetFace(string name, float duration)
	{
		if(tabela.ContainsKey(name)) 
			if(timer<=0||faces[(int)tabela[name]].priority>=lastPriority)
			{
				timer=duration;
				faceID=(int)tabela[name];
				lastPriority=faces[(int)tabela[name]].priority;
			}
	}
}

[System.Serializable]
public class Face {
	public string name;
	public int eye;
	public int mouth;
	public float duration;
	public EventType eventType;
	public int priority=0;
}
