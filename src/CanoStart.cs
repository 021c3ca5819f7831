/*
 * Waits for the first click or touch whose ray, cast forward from its world point, hits a canoMask
 * collider, then raises PIPE_TOUCH and plays a one-shot squash of angleParent's scale.
 * CanoAnimation advances timer from 0 to 1 at speed per second and adds the summed curve offsets
 * to the starting scale. Past 0.3 it releases the plump rigidbody upward with sound and particles,
 * and at 1 it raises START then PAUSE_CLOSED. GameGUI events switch enabled, so HELP and PAUSE
 * halt Update until PAUSE_CLOSED.
 */
using UnityEngine;

public class CanoStart : MonoBehaviour 
{
	public HitCurve [] curves;
	
	public float speed;
	Vector3 startScale;
	float timer;
	public Transform angleParent;
	public Transform angleChildren;
	float impactForce;
	Transform plump;
	public ParticleEmitter particlePop;
	public AudioSource audioPop;
	
	bool started;
	Camera cam;
	public LayerMask canoMask;
	
	void Awake()
	{
		GameGUI.GAME_EVENT+=EventListener;
		// Captured before any animation so each frame's offsets are added to the untouched scale.
		startScale = angleParent.localScale;
		impactForce = 1;
	}

	void OnDestroy()
	{
		GameGUI.GAME_EVENT-=EventListener;
	}
	
	void Start ()
	{
		plump = ExplodePlump.PLUMP;
		cam = CamControl.CAM;
	}
	
	bool ligado = false;
	
	void Update ()
	{
		// Runs before the input check; started is never cleared, so the pipe launches only once
		// per instance.
		if(ligado)CanoAnimation();
		
		if(!started)
		{
			if(Input.GetMouseButtonDown(0) || Input.touchCount > 0)
			{
				Vector3 pos;
   		 
   		 		if(Application.platform == RuntimePlatform.IPhonePlayer)
	 			{
	 				for(int i = 0; i < Input.touchCount; i++)
 		    		{
    	            	Touch touch = Input.GetTouch(i);
    	            
    	            	if(touch.phase == TouchPhase.Began)
    	            	{
    	            		pos = cam.ScreenToWorldPoint(Input.GetTouch(i).position);
				
							RaycastHit hit;
							if (Physics.Raycast(pos, Vector3.forward, out hit, 100, canoMask))
							{ 
								GameGUI.GAME_EVENT(EventType.PIPE_TOUCH);
								started = true; 
								ligado = true;
							}
    	            	}
 					}
 				}
 				else
		 		{
		 			pos = cam.ScreenToWorldPoint(Input.mousePosition);
				
					RaycastHit hit;
					if (Physics.Raycast(pos, Vector3.forward, out hit, 100, canoMask))
					{ 
						GameGUI.GAME_EVENT(EventType.PIPE_TOUCH);
						started = true; 
						ligado = true;
					}
 				}
			}
		}
	}

	//HIT CANO
	void CanoAnimation()
	{
		timer += Time.deltaTime*speed;
		
		if(timer > 1)
		{
			// Timer resets before evaluation, so the last frame applies the curves' values at 0.
			timer = 0;
			ligado = false;
			GameGUI.GAME_EVENT(EventType.START);
			GameGUI.GAME_EVENT(EventType.PAUSE_CLOSED);
		}
		
		Vector3 force = Vector3.zero;
		
		for(int i = 0; i < curves.Length; i++)
		{
			force += curves[i].eixos*curves[i].curve.Evaluate(timer);
		}	
		
		if(timer > .3f)
		if(plump.rigidbody.isKinematic)
		{
			plump.rigidbody.isKinematic = false;
			plump.rigidbody.velocity = transform.up*10;
			
			audioPop.Play();
			particlePop.Emit();
		}
		
		angleParent.localScale = (startScale + force*impactForce);
	}
	
	void OnTriggerExit(Collider other)
	{
		collider.isTrigger = false;
	}
	
	
	//EVENTOS 
	public void EventListener(EventType eventType)
	{
		switch(eventType)
		{
		case EventType.INGAME:break;
		case EventType.PAUSE_CLOSED: enabled = true; break;
		case EventType.HELP: enabled = false; break;
		case EventType.PAUSE: enabled = false; break;
		}
	}
}
