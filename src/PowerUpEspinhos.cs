using UnityEngine;

/// <summary>
/// Spike power-up. On eventTrigger it shows the spikes, swaps the player collider to
/// espinhosMaterial with radius 0.4, and retargets fx. On eventClose it restores the material,
/// radius 0.36 and "Untagged", sets gravity to 15, emits particles and plays a sound. While it is
/// on, hitting an Untagged object sets gravity to 20.
/// </summary>
public class PowerUpEspinhos : MonoBehaviour {

	public SphereCollider plumpCollider;
	public PhysicMaterial plumpMaterial;
	public PhysicMaterial espinhosMaterial;
	public Renderer espinhos;
	
	public HitFX fx;
	public EventType eventTrigger;
	public EventType eventClose;
	private bool powerOn;
	public ParticleEmitter particleExplode;
	public AudioSource som;
	
	public void EventListener(EventType eventType){
		if(eventType == EventType.NONE){
			return;
		}
		
		if(eventTrigger==eventType){
			
			powerOn=true;
			espinhos.enabled=true;
			plumpCollider.material = espinhosMaterial;
			plumpCollider.radius =0.4f;
			fx.targetTag="XXX";
		}
		
		// The powerOn check keeps the gravity reset, particles and sound from firing if the
		// power-up was never on.
		if(eventClose==eventType && powerOn==true){
			powerOn=false;
			espinhos.enabled=false;
			plumpCollider.material = plumpMaterial;
			plumpCollider.radius =0.36f;
			fx.targetTag="Untagged";
			CamControl.SET_GRAVITY(15.0f);
			
			if(particleExplode!=null) particleExplode.Emit();
			som.Play();
			
		}
	}
	
	
	void Start () {
	
		GameGUI.GAME_EVENT+=EventListener;
		espinhos.enabled=false;
		powerOn=false;
	}

	void OnDestroy () {
		GameGUI.GAME_EVENT-=EventListener;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnCollisionEnter(Collision collision){
		
		if(collision.transform.tag=="Untagged" && powerOn){
			CamControl.SET_GRAVITY(20.0f);
		}
	}
}
