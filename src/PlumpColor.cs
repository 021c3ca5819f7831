using UnityEngine;

/// <summary>
/// In Start, gives every existing vertex of the body mesh one random colour. The hat renderer is
/// shown only in scenes with build index 17 to 32.
/// </summary>
public class PlumpColor : MonoBehaviour {

	public Renderer corpo;
	public Renderer chapeu;

	// Use this for initialization
	void Start () {
		
		MeshFilter mFilter = corpo.GetComponent<MeshFilter>();
		
		// On a mesh with no vertex colours this array is empty, so no vertex gets tinted.
		Color[] newColors =  mFilter.mesh.colors;
		Color corEstudar;
		
		// The integer Random.Range excludes 7, so it returns 0 to 6. Value 6 falls to default,
		// giving case 0's orange twice the odds.
		switch(Random.Range(0,7)){
			case 0:
				corEstudar = new Color(1.0f,0.4f,0);
				break;
			case 1:
				corEstudar = new Color(0.5f,0.8f,0.3f);
				break;
			case 2:
				corEstudar = new Color(0,0.45f,1);
				break;
			case 3:
				corEstudar = new Color(1,0.2f,1);
				break;
			case 4:
				corEstudar = new Color(0.95f,0.7f,0.1f);
				break;
			case 5:
				corEstudar = new Color(1,0,0);
				break;
			default:
				corEstudar = new Color(1.0f,0.4f,0);
				break;
		
		}
		
		for(int x=0; x < newColors.Length ; x++){
			newColors[x] = corEstudar;
			

		}
		
		mFilter.mesh.colors = newColors;
		
		if(Application.loadedLevel>16 && Application.loadedLevel<33){
				chapeu.enabled=true;
			}else{
				chapeu.enabled=false;
			}
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
