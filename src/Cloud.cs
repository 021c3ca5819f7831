using UnityEngine;

public class Cloud : MonoBehaviour {

    float speed;

	// Use this for initialization
	void Start () {

        speed = 0.02f;
	
	}
	
	// Update is called once per frame
	void Update () {

        // Moves at 0.02 units/s and wraps from 0.7 back to -0.7, so one pass takes 70 s.
        transform.localPosition += Vector3.right * Time.deltaTime * speed;

        Vector3 pos = transform.localPosition;

        if (pos.x > 0.7f)
        {
            transform.localPosition = new Vector3(-0.7f, transform.localPosition.y, transform.localPosition.z);
        }
	    
	}
}
