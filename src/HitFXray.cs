/*
 * Makes a button pop when it is tapped or clicked. A mouse click, or on iPhone any touch that
 * begins, is turned into a ray from the camera. If that ray hits this object, a sound plays and a
 * one-second squash animation scales angleParent away from its starting size. When the animation
 * ends, it raises guiState on GameGUI.GAME_EVENT and either hides itself or stays active. The
 * events eventTypeOpen and eventTypeClose can also show or hide it.
 */
using UnityEngine;

public class HitFXray : MonoBehaviour {

	public EventType eventTypeOpen;
	public EventType eventTypeClose;
	public bool autoDesativa;
	public bool iniciaDesativado;
	
	public HitCurve[] curves;
	public float speed;
	
	private Vector3 startScale;
	private float timer;

	public Transform angleParent;
	public Transform angleChildren;
	
	private float impactForce;
	
	public AudioSource audioPop;
	public LayerMask canoMask;
	public Camera cam;
	public EventType guiState;
	
	public bool ligado;
	
	/// <summary>
	/// Both the active flag and the first grandchild's renderer are switched. If eventTypeOpen
	/// equals eventTypeClose, the close branch runs last and the object ends up hidden.
	/// </summary>
	public void EventListener(EventType eventType){
		if(eventType==EventType.NONE) return;
		
		if(eventType==eventTypeOpen){
			gameObject.active=true;
			transform.GetChild(0).GetChild(0).renderer.enabled=true;
		}
		
		if(eventType==eventTypeClose){
			gameObject.active=false;
			transform.GetChild(0).GetChild(0).renderer.enabled=false;
		}
		
	}

	void Awake () {
	
		GameGUI.GAME_EVENT+=EventListener;
		// Captured once, so each frame rebuilds the scale from this base instead of adding to it.
		startScale=angleParent.localScale;
		impactForce=1.0f;
		
		if(iniciaDesativado){
			gameObject.active=false;
			transform.GetChild(0).GetChild(0).renderer.enabled=false;
		}
	}

	void OnDestroy () {
		GameGUI.GAME_EVENT-=EventListener;
	}
	
	void CanoAnimation(){
		
		// With speed 2, timer passes 1 after about half a second.
		timer+=Time.deltaTime*speed;
		
	
		// Because timer is reset before the curves are evaluated, the last frame uses the curves'
		// values at time 0.
		if(timer>1.0f){
			timer=0.0f;
			ligado=false;
			
			GameGUI.GAME_EVENT(guiState);
			gameObject.active=!autoDesativa;
			if(autoDesativa)transform.GetChild(0).GetChild(0).renderer.enabled=false;
			
		}
		
		Vector3 valores=Vector3.zero;
		for(int x=0;x<curves.Length;x++){
			valores += curves[x].eixos * curves[x].curve.Evaluate(timer);
		}
		
		angleParent.localScale =startScale + valores * impactForce;
		
		
	}
	
	// Update is called once per frame
	void Update () {
		
		if(ligado) CanoAnimation();

		if(Input.GetMouseButtonDown(0) || Input.touchCount>0){
			
			// On iPhone, every touch that began this frame is tested. Elsewhere only the mouse
			// position is tested, even when the frame was entered because touchCount was above 0.
			if(Application.platform == RuntimePlatform.IPhonePlayer){
				
				for(int x=0;x<Input.touchCount;x++){
					Touch touch = Input.GetTouch(x);
					if(touch.phase==TouchPhase.Began){
						Vector3 realMouse = cam.ScreenToWorldPoint(Input.GetTouch(x).position);
						RaycastHit hit;
						
						// Casts along world +Z for up to 100 units, against canoMask layers only.
						// The hit counts only if it lands on this object's own transform.
						if(Physics.Raycast(realMouse,Vector3.forward ,out hit , 100 , canoMask)){
							if(hit.transform == transform){
								audioPop.Play();
								ligado=true;		
							}
						}
					}
				}
				
			}else{
				
				Vector3 realMouse = cam.ScreenToWorldPoint(Input.mousePosition);
				RaycastHit hit;
			
				if(Physics.Raycast(realMouse,Vector3.forward ,out hit , 100 , canoMask)){
					if(hit.transform == transform){
						audioPop.Play();
						ligado=true;		
					}
				}
			}
		}
		
		
	}
}
