using UnityEngine;

/// <summary>
/// Runs in the editor too, so the outline copy follows text edits without entering play mode.
/// </summary>
[ExecuteInEditMode]
public class Contorno : MonoBehaviour {

	TextMesh pai;
	TextMesh filho;

	// Use this for initialization
	void Start () {
		pai=transform.parent.GetComponent<TextMesh>();
		filho=transform.GetComponent<TextMesh>();
	}
	
	// Update is called once per frame
	void Update () {
		// Copies the parent's text every frame so this outline child always matches it.
		filho.text = pai.text;
	}
}
