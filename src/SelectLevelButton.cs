using UnityEngine;

/// <summary>
/// Sets up a level button from its number text: it names the target scene, unlocks it or disables
/// its tap handler, and applies the star material.
/// </summary>
public class SelectLevelButton : MonoBehaviour {

	public Material star;
	public Renderer[] stars;
	public TextMesh number;
	public Renderer cadeado;
	public HitFXraySelectLevel hitFXraySelectLevel;
	
	private int starsNumber;
	// Use this for initialization
	void Start () {
		
		hitFXraySelectLevel.levelName="Level"+number.text;
		starsNumber = PlayerPrefs.GetInt(hitFXraySelectLevel.levelName+"stars",0);
		
		// A missing key reads as 0, so a level stays locked until, for example, "3lock" is set.
		if(PlayerPrefs.GetInt(number.text+"lock",0)==0){
			 number.renderer.enabled=false;
			 hitFXraySelectLevel.enabled = false;
		}else{
			cadeado.enabled=false;
			hitFXraySelectLevel.enabled = true;
		}
		
		// With starsNumber 2, only stars[0] and stars[1] get the material.
		for(int x=0; x<stars.Length ; x++){
			if(x<starsNumber)stars[x].material=star;
		}
	}
}
