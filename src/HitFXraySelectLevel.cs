/*
 * Level-select button. A tap or click whose ray hits this transform plays a sound, starts
 * FadeMenu's fade-out and squashes this transform's own scale. When the timer passes 1, it drops
 * all GAME_EVENT subscribers, clears LEVEL_STARTED, calls FadeMenu.NEXTLEVEL and loads the scene
 * named levelName.
 */
using UnityEngine;

public class HitFXraySelectLevel : MonoBehaviour {

	public HitCurve[] curves;
	public float speed;
	
	private Vector3 startScale;
	private float timer;

	private float impactForce;
	
	public AudioSource audioPop;
	public LayerMask canoMask;
	public Camera cam;
	public string levelName;
	
	public bool ligado;
	
	// Use this for initialization

	void Awake () {
	
		startScale=transform.localScale;
		impactForce=1.0f;
	}
	
	void CanoAnimation(){
		
		timer+=Time.deltaTime*speed;
		
	
		if(timer>1.0f){
			timer=0.0f;
			ligado=false;
			// Setting the delegate to null removes every listener at once rather than one at a
			// time. It is done both before and after FadeMenu.NEXTLEVEL.
			GameGUI.GAME_EVENT = null;
			GameGUI.LEVEL_STARTED=false;
			FadeMenu.NEXTLEVEL(1.0f);
			GameGUI.GAME_EVENT = null;
			Application.LoadLevel(levelName);
		}
		
		Vector3 valores=Vector3.zero;
		for(int x=0;x<curves.Length;x++){
			valores += curves[x].eixos * curves[x].curve.Evaluate(timer);
		}
		
		transform.localScale =startScale + valores * impactForce;
	}
	
	// Update is called once per frame
	void Update () {
		
		if(ligado) CanoAnimation();

		if(Input.GetMouseButtonDown(0) || Input.touchCount>0){
			
			// This guard keeps a second tap from replaying the sound and fade while the animation
			// is running.
			if(!ligado){
				if(Application.platform == RuntimePlatform.IPhonePlayer){
	
					for(int x=0;x<Input.touchCount;x++){
						Touch touch = Input.GetTouch(x);
						if(touch.phase==TouchPhase.Began){
							Vector3 realMouse = cam.ScreenToWorldPoint(Input.GetTouch(x).position);
							RaycastHit hit;
							
							if(Physics.Raycast(realMouse,Vector3.forward ,out hit , 100 , canoMask)){
								if(hit.transform == transform){
									audioPop.Play();
									ligado=true;
									FadeMenu.FADEOUT(speed);		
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
							FadeMenu.FADEOUT(speed);	
						}
					}
				}
			}
		}
		
		
	}
}
