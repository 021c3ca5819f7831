using UnityEngine;

/// <summary>
/// Picks a random mesh from candy (the upper bound is exclusive) and applies a fixed scale.
/// </summary>
public class SelectCandy : MonoBehaviour {

	public Mesh[] candy;
	public MeshFilter mfilter;
	// Use this for initialization
	void Start () {
		
		mfilter.mesh = candy[Random.Range(0,candy.Length)];
		transform.localScale=new Vector3(0.7057633f,1.167501f,1.08f);
	}
	
}
