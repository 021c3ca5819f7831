using UnityEngine;

public class LevelMenu : MonoBehaviour {

	
	// Use this for initialization
	void Start () {
		// Shows the loaded scene index as the level number.
		GetComponent<TextMesh>().text=""+Application.loadedLevel;
	}
}
