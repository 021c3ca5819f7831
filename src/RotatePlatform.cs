using UnityEngine;

/// <summary>
/// Turns about local up in steps of angle. Every delay seconds the target advances by angle, and
/// the rotation eases linearly to it at speed per second. Everything freezes while TIMER_PAUSED is
/// set.
/// </summary>
public class RotatePlatform : MonoBehaviour {

	public float speed;
	public float delay;
	public float angle;
	public float startAngle;
	public float startTimer;
	public bool reverse;
	
	
	private float currentAngle;
	private float transition;
	private float timer;
	private float targetAngle;
	
	private Quaternion startRotation;
	

	// Use this for initialization
	void Start () {
		
		transform.Rotate(Vector3.up*startAngle);
		currentAngle=startAngle;
		timer=startTimer;
		// startAngle is built into startRotation, so targetAngle counts from 0 relative to it.
		// startTimer offsets the first step.
		startRotation = transform.rotation;
		transition=1.0f;
	}
	
	// Update is called once per frame
	void FixedUpdate () {
		
		if(!GameGUI.TIMER_PAUSED){
			timer+=Time.deltaTime;
			if(timer>delay){
				targetAngle+=angle;
				timer=0.0f;
				transition=0.0f;
			}
			
			transition += Time.deltaTime * speed;
			
			// Lerp clamps transition to 0..1, so with speed 2 each swing takes half a second and
			// then holds.
			currentAngle = Mathf.Lerp(targetAngle-angle,targetAngle,transition);
			
			// Rebuilt from startRotation every step, so rounding errors do not accumulate.
			transform.rotation=startRotation;
			
			if(reverse){
				transform.Rotate(-Vector3.up*currentAngle);
			}else{
				transform.Rotate(Vector3.up*currentAngle);
			}
		}
	}
}
