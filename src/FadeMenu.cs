/*
 * Fades a full-screen renderer from black and ramps the music toward 0.1 volume. FADEOUT and
 * NEXTLEVEL are static delegates bound in Start to the newest instance.
 */
using UnityEngine;

public class FadeMenu : MonoBehaviour {

	public delegate void FadeMenuHandler(float a);
	public static FadeMenuHandler FADEOUT;
	public static FadeMenuHandler NEXTLEVEL;

	public Renderer fade;
	public AudioSource musicBKG;
	
	float fadeTimer;
	
	bool stateOut;
	
	public float speed;

	// Use this for initialization
	void Start () {
		musicBKG.volume=0;
		musicBKG.Play();
		musicBKG.time=GameGUI.LAST_MUSIC_TIME;
		fade.enabled=true;
		FADEOUT=FadeOut;
		NEXTLEVEL=NextLevel;
		stateOut=false;
	}
	void FadeOut(float targetspeed)
	{
		enabled=true;
		fade.enabled=true;
		stateOut=true;
		speed=targetspeed;
	}
	void NextLevel(float a)
	{
		// Stores the playback time plus 0.3 s, which the next scene's Start seeks to.
		GameGUI.LAST_MUSIC_TIME=musicBKG.time+.3f;
	}
	// Update is called once per frame
	void Update () {
		fade.material.color=Color.Lerp(new Color(0,0,0,1),new Color(0,0,0,0),fadeTimer);
		
		musicBKG.volume=Mathf.Lerp(musicBKG.volume,0.1f,fadeTimer);
		
		if(!stateOut) fadeTimer+=Time.deltaTime*speed;
		else fadeTimer-=Time.deltaTime*speed;
		// Only crossing 1 stops the component. A fade-out drives the timer below 0, and Lerp
		// clamps it there, so the overlay stays opaque.
		if(fadeTimer>1) {
			fadeTimer=1;
			enabled=false;
			fade.enabled=false;
		}
	}
}
