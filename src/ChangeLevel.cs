using UnityEngine;

public class ChangeLevel : MonoBehaviour {

    public string nextLevel;

	// Use this for initialization
	void Start () {
	
        // Loads nextLevel as soon as this object starts. The name must be a scene in the build.
        Application.LoadLevel(nextLevel);

	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
