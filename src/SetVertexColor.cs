using UnityEngine;

/// <summary>
/// Gives every vertex the colour cor, using a new array sized to vertexCount.
/// </summary>
public class SetVertexColor : MonoBehaviour {

	public Color cor;
	
	// Use this for initialization
	void Start () {
		
		MeshFilter mFilter = transform.GetComponent<MeshFilter>();
		
		Color[] newColors = new Color[mFilter.mesh.vertexCount];
		
		for(int x=0; x < newColors.Length ; x++){
			newColors[x] = cor;

		}
		
		mFilter.mesh.colors = newColors;
	}
}
