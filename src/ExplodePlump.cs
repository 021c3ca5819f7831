/*
 * When eventTrigger fires, it hides the targets and flings the targets2 bodies. After about one
 * second it sends TRY_AGAIN. Start disables the component, so Update and its timer run only after
 * the trigger.
 */
using UnityEngine;

public class ExplodePlump : MonoBehaviour {

	public EventType eventTrigger;
	
	public Renderer[] targets;
	public Rigidbody[] targets2;
	public ParticleEmitter particles;
	
	float timer;
	
	public static Transform PLUMP;
	
	public void EventListener(EventType eventType)
	{
		// Because timer stays nonzero after the first trigger, the explosion happens only once.
		if(eventType==EventType.NULL) return;
		else if(eventType==eventTrigger&&timer==0)
		{
			rigidbody.isKinematic=true;
			enabled=true;
			particles.Emit();
			
			GameGUI.GAME_EVENT(EventType.BOLHA_OFF);
			GameGUI.GAME_EVENT(EventType.POWERUP_ESPINHOS_OFF);
			
			for (int i = 0; i < targets.Length; i++)
				targets[i].enabled=false;
			for (int i = 0; i < targets2.Length; i++)
				{
					targets2[i].isKinematic=false;
					// The integer Random.Range excludes its maximum, so x and y fall in -8..7.
					// Subtracting 0.3 of gravity adds a push against gravity.
					targets2[i].velocity=(new Vector3(Random.Range(-8,8),Random.Range(-8,8),0))-Physics.gravity*.3f;
					targets2[i].angularVelocity=Vector3.forward*Random.Range(-14,14);
				}
			
		}
	}
	
	void Awake() {
		// A static field, so another instance's Awake overwrites it.
		PLUMP=transform;
		particles.gameObject.active=true;
	}
	
	// Use this for initialization
	void Start () {
		GameGUI.GAME_EVENT+=EventListener;
		enabled=false;
	}

	void OnDestroy () {
		GameGUI.GAME_EVENT-=EventListener;
	}
	
	// Update is called once per frame
	void Update () {
		timer+=Time.deltaTime;
		if(timer>1) {
			GameGUI.GAME_EVENT(EventType.TRY_AGAIN);
			enabled=false;
		}
	}
}
