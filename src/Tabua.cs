using UnityEngine;

/// <summary>
/// Breakable plank, breakable only between POWERUP_ESPINHOS and POWERUP_ESPINHOS_OFF. A
/// Player-tagged collision then plays a sound, emits wood particles aimed along the impact force,
/// and destroys the plank.
/// </summary>
public class Tabua : MonoBehaviour {

	public ParticleEmitter woodParticle;
	public AudioSource som;	
	
	private bool quebravel;
	
	public void EventListener(EventType eventType){
		if(eventType == EventType.NONE){
			return;
		}
		
		if(eventType == EventType.POWERUP_ESPINHOS){
			quebravel=true;
		}
		
		if(eventType == EventType.POWERUP_ESPINHOS_OFF){
			quebravel=false;
		}
	}
	
	
	
	// Use this for initialization
	void Start () {
	
		GameGUI.GAME_EVENT+=EventListener;
		
		quebravel=false;
	}

	void OnDestroy () {
		GameGUI.GAME_EVENT-=EventListener;
	}
	
	void OnCollisionEnter (Collision collision) {
		if(collision.transform.tag=="Player" && quebravel == true){
			
			som.Play();
			woodParticle.transform.up=collision.impactForceSum;
			// The emitter is unparented first so it is not destroyed along with the plank.
			woodParticle.transform.parent=null;
			woodParticle.Emit();
			Destroy(gameObject);
		}
		
	}
}
