using UnityEngine;

public class StartGame : MonoBehaviour {

	// Use this for initialization
	void Start () {
		iPhoneKeyboard.autorotateToPortrait = false;
		iPhoneKeyboard.autorotateToPortraitUpsideDown = false;
		// Written on every launch, so level 1 always starts unlocked.
		PlayerPrefs.SetInt("1lock",1);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
