using UnityEngine;

public class IpadWin : MonoBehaviour {

	void Start () {
		// Centres horizontally and vertically while keeping the depth.
		transform.localPosition = new Vector3(0,0,transform.localPosition.z);
		
		// Screens wider than 1000 pixels get 80% scale.
		if(Screen.width>1000) transform.localScale= new Vector3(0.8f,0.8f,0.8f);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
