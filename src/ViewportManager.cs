using UnityEngine;

public class ViewportManager : MonoBehaviour {

    public Camera CAM;
	// Use this for initialization
	void Start () {

        // Overwrites any Inspector value with this object's own Camera component.
        CAM = transform.GetComponent<Camera>();
	
	}

}
