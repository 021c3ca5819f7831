/*
 * ActivateStar sets the renderer's material texture to starTexture.
 */
using UnityEngine;

[System.Serializable]
public class Star {
	public Renderer starRenderer;
	public Texture starTexture;
	
	public string scoreTitle;
	
	public void ActivateStar() {
		starRenderer.material.mainTexture = starTexture;
	}
}
