/*
 * Moves the object around a closed loop of path transforms, with a sideways sine sway. Segment b
 * runs from point b-1 to point b, with 0 wrapping back from the last point.
 */
using UnityEngine;

public class EnemyMovement : MonoBehaviour {
	
	public Vector3 dir;
	public float waveSpeed;
	public float speed;
	public float scale;
	public float startTime;
	float totalScale=0;
	
	public Transform[] path;
	float currentPath;
	
	int lastPathID=-1;
	float currentScale;
	
	public EventType closeEvent;
	
	public void EventListener(EventType eventType) {
		if(eventType==EventType.NULL) return;
		else if(eventType==closeEvent) enabled=false;
	}
	// Use this for initialization
	void Start () {
		GameGUI.GAME_EVENT+=EventListener;
		
		for (int i=0;i<path.Length-1;i++) {
			// Sums the lengths between consecutive points, leaving out the closing segment from
			// the last point to the first.
			totalScale+=(path[i].position-path[i+1].position).magnitude;
		}
		lastPathID=-1;
	}

	void OnDestroy () {
		GameGUI.GAME_EVENT-=EventListener;
	}
	
	// Update is called once per frame
	void Update () {

		if(!GameGUI.TIMER_PAUSED) currentPath+=Time.deltaTime;
		if(currentPath>=path.Length) currentPath = 0;
		
		Vector3 posicao=Vector3.zero;
		
		// The integer part of currentPath picks the segment, and the fraction (currentPath-b)
		// interpolates along it.
		int a = ((int)(currentPath%path.Length))-1;
		int b = (int)(currentPath%path.Length);
		if(a<0) a=path.Length-1;
		
		Vector3 p1 = path[a].position;
		Vector3 p2 = path[b].position;
		
		if(b!=lastPathID) {
			currentScale = (p1-p2).magnitude;
		}
		lastPathID=b;
		
		if(!GameGUI.TIMER_PAUSED) {
			currentPath-=Time.deltaTime;
			// The plain deltaTime added earlier is taken back off, so the net step is the scaled
			// one. For example, with 4 points, totalScale 12 and a segment of 3, the rate is
			// 12/3/4 = 1×speed segments per second; a segment of 6 gives 0.5×speed, which keeps
			// the world speed similar.
			currentPath+=Time.deltaTime*(totalScale/currentScale)/path.Length*speed;
		}
		
		transform.rotation = Quaternion.Lerp(transform.rotation, Quaternion.LookRotation( Vector3.forward, p2-p1),Time.deltaTime*7);
		posicao = Vector3.Lerp(p1,p2,currentPath-b);
		transform.position = posicao + transform.right*Mathf.Sin((Time.time*waveSpeed)+startTime)*scale;
	}
}
