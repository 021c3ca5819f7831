using UnityEngine;

/// <summary>
/// Sets the local position to offset minus speed times the camera's world position, after movement
/// in LateUpdate.
/// </summary>
public class Paralax : MonoBehaviour {

	public Transform cam;
	public float speed;
	public Vector3 offset;
	
	// Use this for initialization
	void Start () {
		
	}
	
	void LateUpdate () {
		
		transform.localPosition = (cam.position*-speed) + offset;
	}
}
