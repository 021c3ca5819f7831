/*
 * Spawns collisionSoundPrefab at the first contact point of a collision and, if attachToMe is set,
 * parents it to this object.
 */
using UnityEngine;

public class OnCollideSound : MonoBehaviour {
	public GameObject collisionSoundPrefab;
	public float triggerMagnitude = 2.0f;
	

	Vector3 lastPos = new Vector3();
	public bool attachToMe = true;
	void FixedUpdate()
	{
	   // lastPos trails the position by closing 8×fixedDeltaTime of the gap each step, which is
	   // 16% at 0.02 s.
	   lastPos = Vector3.Lerp(lastPos, transform.position, Time.fixedDeltaTime * 8.0f);    
	}
	void OnCollisionEnter(Collision collision) {
		Vector3 vDir = (transform.position - lastPos);
		// Spawns only when the recent movement points against the current velocity and its squared
		// length exceeds triggerMagnitude.
		if (Vector3.Dot(vDir.normalized, rigidbody.velocity.normalized) < 0)
		 if ((transform.position - lastPos).sqrMagnitude > triggerMagnitude) {
	       GameObject go = (GameObject)Instantiate(collisionSoundPrefab, collision.contacts[0].point, transform.rotation);
	            if (attachToMe)
	                go.transform.parent = transform;
	            
	    }
	}
}
