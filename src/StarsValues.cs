using UnityEngine;

/// <summary>
/// Copies values into the static VALUES in Awake so other scripts can read it without a reference.
/// bkg is retextured when both bkg and bkgTexture are set.
/// </summary>
public class StarsValues : MonoBehaviour {

	public int[] values;
	public static int[] VALUES;
	
	public Texture bkgTexture;
	public Renderer bkg;
	
	// Use this for initialization
	void Awake () {
		VALUES = new int[values.Length];
	
		for(int x=0; x < values.Length ; x++){
			VALUES[x]=values[x];
		}
		
		if(bkg!=null && bkgTexture!=null){
			bkg.material.mainTexture=bkgTexture;
		}
	}
}
