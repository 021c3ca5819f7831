/*
 * Each LateUpdate, aims the object's forward along cam's negative up, or straight down when cam is
 * unset.
 */
using UnityEngine;

public class Up : MonoBehaviour {

    public Transform cam;
	// Use this for initialization
	void Start () {
	
	}
	
/// <summary>
/// LateUpdate follows every Update, so any change to cam in an Update this frame is already
/// applied.
/// </summary>
void LateUpdate () {

        if (cam == null)
        {
            transform.rotation = Quaternion.LookRotation(-Vector3.up, -Vector3.forward);

        }
        else
        {
            transform.rotation = Quaternion.LookRotation(- cam.up, -Vector3.forward);
        }
	
	}
}
