/*
 * Plays a scale pulse on its own transform when eventTrigger is broadcast, then sends endEvent
 * each time the timer passes 1. Start records the rest scale and disables the component until
 * triggered.
 */
using UnityEngine;

public class HitFXevent : MonoBehaviour {
	
	public HitCurve[] curves;
	public float speed;
	Vector3 startScale;
	float timer;
	
	public EventType eventTrigger;
	public EventType endEvent;
	
	public bool loop;
	public bool stopInTheEnd;
	
	Transform thisTransform;
	
	public void EventListener(EventType eventType)
	{
		if(eventType==EventType.NULL) return;
		else if(eventTrigger==eventType)
		{
			timer=0;
			enabled=true;
		}
	}

	// Use this for initialization
	void Start () {
		GameGUI.GAME_EVENT+=EventListener;
		
		startScale=transform.localScale;
		thisTransform=transform;
		enabled=false;
	}

	void OnDestroy () {
		GameGUI.GAME_EVENT-=EventListener;
	}
	
	// Update is called once per frame
	void Update () {
		timer+=Time.deltaTime*speed;
		if(timer>1) {
			// With stopInTheEnd the timer stays above 1, so the curves keep their end value.
			if(!stopInTheEnd)
			timer=0;
			// Calling the delegate with no subscribers would throw.
			if(GameGUI.GAME_EVENT!=null)
			GameGUI.GAME_EVENT(endEvent);
			// Keeps running only for loop without stopInTheEnd.
			if(!(loop&&!stopInTheEnd))
				enabled=false;
		}
		
		Vector3 scales=Vector3.zero;
		
		for (int i = 0; i < curves.Length; i++) {
			scales+=curves[i].eixos*curves[i].curve.Evaluate(timer);
		}
		thisTransform.localScale = startScale + scales;
	}
}
