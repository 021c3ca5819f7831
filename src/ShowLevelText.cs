using UnityEngine;

/// <summary>
/// Shows "Level:" plus the scene build index, and activates every direct child.
/// </summary>
public class ShowLevelText : MonoBehaviour {

	
	// Use this for initialization
	void Start () {
		
		GetComponent<TextMesh>().text = "Level:" + Application.loadedLevel;
		
		for(int x=0; x < transform.childCount; x++){
			transform.GetChild(x).gameObject.active=true;	
		}
	}
}
