using UnityEngine;

public class SetCenterOfMass : MonoBehaviour {

	public Vector3 pos;
	// Use this for initialization
	void Start () {
		// pos is in the rigidbody's local space.
		rigidbody.centerOfMass=pos;
	}
}
