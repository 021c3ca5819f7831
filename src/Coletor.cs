/*
 * Turns this body's contacts with tagged colliders into GameGUI.GAME_EVENT broadcasts. noEspinho
 * counts overlapping "espinho" triggers, and Update turns a nonzero count into HIT unless
 * invencible is set. A "powerUpEspinhos" trigger sets invencible, and the POWERUP_ESPINHOS_OFF
 * event clears it. A "fim" trigger starts the slide into the end point.
 */
using UnityEngine;

public class Coletor : MonoBehaviour {
	
	public ParticleEmitter particulasMola;
	public FaceManager faceManager;
	bool nextLevel;
	
	Vector3 canofim;
	Vector3 canofimUp;
	float canoDeslocamento;
	
	bool invencible;
	
	int noEspinho=0;
	
	public void EventListener(EventType eventType)
	{
		if(eventType==EventType.NULL) return;
		else if(eventType==EventType.POWERUP_ESPINHOS_OFF) invencible=false;
	}
	void OnTriggerEnter(Collider other) {
		if(other.tag=="star") {
			GameGUI.GAME_EVENT(EventType.COME);
			GameGUI.GAME_EVENT(EventType.MORDE);
		}
		if(other.tag=="bolha") GameGUI.GAME_EVENT(EventType.MORDE);
		if(other.tag=="powerUpEspinhos") {
			GameGUI.GAME_EVENT(EventType.MORDE);
			invencible=true;
		}
		if(other.tag=="fim") {
			rigidbody.isKinematic=true;
			nextLevel=true;
			canofim=other.transform.position;
			canofimUp=other.transform.up;
			GameGUI.GAME_EVENT(EventType.STOP_TIMER);
			GameGUI.GAME_EVENT(EventType.BOLHA_OFF);
			GameGUI.GAME_EVENT(EventType.POWERUP_ESPINHOS_OFF);
		}
		// The enabled check means that once a HIT has disabled this component, later spike and
		// laser entries no longer count or send events.
		if(other.tag=="espinho"&&enabled) {
			noEspinho++;
			if(!invencible) GameGUI.GAME_EVENT(EventType.HIT);
		}
		if(other.tag=="laser"&&enabled) {
			noEspinho++;
			GameGUI.GAME_EVENT(EventType.HIT);
			enabled=false;
		}
	}
	void OnTriggerExit(Collider other) {
		if(other.tag=="espinho") noEspinho--;
	}
	void Start() {
		canoDeslocamento=1.5f;
		GameGUI.GAME_EVENT += EventListener;
	}

	void OnDestroy() {
		GameGUI.GAME_EVENT -= EventListener;
	}
	void Update() {
		// Sending HIT also disables the component, so HIT goes out once per frame at most and then
		// Update stops.
		if(!invencible&&noEspinho>0) {
			GameGUI.GAME_EVENT(EventType.HIT);
			enabled=false;
		}
		if(nextLevel) {
			// The target is the end point at this object's own z, pulled back along -canofimUp by
			// canoDeslocamento clamped to 0..1.5. That value starts at 1.5 and drops 2 per second,
			// so the target reaches the point after 0.75 s, and the menu is sent once it falls
			// below -1, at 1.25 s.
			transform.position = Vector3.Lerp(transform.position, new Vector3(canofim.x,canofim.y,transform.position.z) - canofimUp*Mathf.Clamp(canoDeslocamento,0,1.5f), Time.deltaTime * 8);
			transform.localScale = Vector3.Lerp(transform.localScale,Vector3.zero,Time.deltaTime*.2f);
			canoDeslocamento-=Time.deltaTime*2;
			if(canoDeslocamento<-1) {
				GameGUI.GAME_EVENT(EventType.END_LEVEL_MENU);
				gameObject.active=false;
			}
		}
	}
	
	void OnCollisionEnter(Collision collision)
	{
		if(collision.transform.tag=="speedUp") {
			GameGUI.GAME_EVENT(EventType.MOLA);
			particulasMola.Emit();
			// Keeps the direction and sets the speed to 14, so a zero velocity stays zero.
			rigidbody.velocity=rigidbody.velocity.normalized*14;
		}
	}
}
