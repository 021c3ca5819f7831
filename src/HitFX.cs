/*
 * Plays a scale pulse on angleParent over 1/speed seconds when this body hits a targetTag collider
 * while idle (timer 0). The pulse is optionally turned toward the contact point and scaled by
 * impact force. Collisions with other untagged objects only play som2.
 */
using UnityEngine;

public class HitFX : MonoBehaviour {
	public HitCurve[] curves;
	public float speed;
	Vector3 startScale;
	float timer;
	
	public string targetTag;
	
	public Transform angleParent;
	public Transform angleChildren;
	
	public bool relativeToImpact;
	public bool relativeToImpactForce;
	
	public AudioSource som;
	public AudioSource som2;
	
	float impactForce;
	
	// Use this for initialization
	void Start () {
		startScale=angleParent.localScale;
		impactForce=1;
	}
	
	// Update is called once per frame
	void Update () {
		timer+=Time.deltaTime*speed;
		// Resetting to 0 makes the final frame evaluate the curves at 0 and marks the component
		// idle for the next impact.
		if(timer>1) {
			timer=0;
			enabled=false;
		}
		
		Vector3 scales=Vector3.zero;
		
		for (int i = 0; i < curves.Length; i++) {
			scales+=curves[i].eixos*curves[i].curve.Evaluate(timer);
		}
		angleParent.localScale = startScale + scales*impactForce;
	}
	
	void OnCollisionEnter(Collision collision)
	{
		if(timer==0) {
			if(collision.transform.tag==targetTag) {
				// angleChildren is moved off angleParent while that is rotated and then put back,
				// so the children keep their world orientation.
				angleChildren.parent=transform;
				if(relativeToImpact) angleParent.rotation = Quaternion.LookRotation( Vector3.forward, collision.contacts[0].point - transform.position);
				if(relativeToImpactForce) {
					// Uses 0.15 per unit of force, capped at 1.2. A force sum of 4 gives 0.6 and a
					// volume of 0.36. Without relativeToImpactForce, the last value (initially 1)
					// is kept.
					impactForce = collision.impactForceSum.magnitude*.15f;
					impactForce = Mathf.Clamp(impactForce,0,1.2f);
				}
				if(som!=null) {
					som.volume = Mathf.Clamp(impactForce*impactForce*1,0,1);
					som.Play();
				}
				angleChildren.parent=angleParent;
				enabled=true;
			}
			else if(collision.transform.tag=="Untagged"&&collision.transform.name!="Tabua"&&som2!=null) {
					if(relativeToImpactForce) {
					impactForce = collision.impactForceSum.magnitude*.15f;
					impactForce = Mathf.Clamp(impactForce,0,1.2f);
				}

					// Quieter than som: 0.6 gives 0.072.
					som2.volume = Mathf.Clamp(impactForce*impactForce*.2f,0,1);
					som2.Play();
			}
		}
	}
}
