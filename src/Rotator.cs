using UnityEngine;

public class Rotator : MonoBehaviour {

	public Vector3 eixo;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
		// eixo of 1 gives 200 degrees per second on that axis.
		transform.Rotate(eixo*Time.deltaTime*200.0f);
	}
}
