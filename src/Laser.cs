/*
 * Cycles a laser on and off. While on, the renderer and collider are enabled and both lights
 * shrink along x from 1 toward 0 over durationON. While off, the lights grow from 0 toward 1 over
 * durationOFF, then the laser switches on again.
 */
using UnityEngine;

public class Laser : MonoBehaviour {

	
	public Renderer laser;
	public Collider sensor;
	public float durationON;
	public float durationOFF;
	public Transform luz1;
	public Transform luz2;
	public float timer;
	
	public bool state;
	public Vector3 luzSize=Vector3.one;
	
	// Use this for initialization
	void Start () {
	
		if(state){
			laser.enabled=true;
			sensor.enabled=true;
		}else{
			laser.enabled=false;
			sensor.enabled=false;
		}
	}
	
	// Update is called once per frame
	void Update () {
		
		if(!GameGUI.TIMER_PAUSED){
			timer+=Time.deltaTime;
		}
		
		
		if(state){
			
			// With durationON 2 and timer 0.5, x becomes 0.75. Only x changes; y and z keep
			// luzSize's values.
			luzSize.x = 1.0f - timer/durationON;
			luz1.localScale = luzSize;
			luz2.localScale = luzSize;
			
			if(timer>durationON){
				state=false;
				laser.enabled=false;
				sensor.enabled=false;
				timer=0.0f;
			}
		}else{
			
			luzSize.x = timer/durationOFF;
			luz1.localScale = luzSize;
			luz2.localScale = luzSize;
			
			if(timer>durationOFF){
				state=true;
				laser.enabled=true;
				sensor.enabled=true;
				timer=0.0f;
			}
		}
	}
}
