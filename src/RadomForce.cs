using UnityEngine;

/// <summary>
/// Every 0.5 to 1 second, after a first 2 second wait, pushes with a random XY impulse up to 10 per
/// axis.
/// </summary>
public class RadomForce : MonoBehaviour {
	
	private float timer;
	
	private float delay=2.0f;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		
		timer+=Time.deltaTime;
		
		if(timer>delay){
			rigidbody.AddForce(new Vector3(Random.Range(-10.0f,10.0f),Random.Range(-10.0f,10.0f),0.0f),ForceMode.Impulse);
			
			timer=0.0f;
			
			delay = Random.Range(0.5f,1.0f); 
		}
	}
}
