/*
 * Applies a theme in Awake: it sets textures on the assigned scenery and particle materials and
 * both friction values of worldMaterial. bkg is retextured only when both bkg and bkgTexture are
 * set.
 */
using UnityEngine;

public class MudaTema : MonoBehaviour {

	public Material cenario;
	public Texture textura;
	public Material particula;
	public Texture texturaParticula;
	public PhysicMaterial worldMaterial;
	public float friction;
	public Texture bkgTexture;
	public Renderer bkg;
	// Use this for initialization
	
	void Awake () {
	
		cenario.mainTexture=textura;
		particula.mainTexture=texturaParticula;
		
		worldMaterial.dynamicFriction=friction;
		worldMaterial.staticFriction=friction;
		if(bkg!=null && bkgTexture!=null){
			bkg.material.mainTexture=bkgTexture;
			
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
