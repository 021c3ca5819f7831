using UnityEngine;

/// <summary>
/// Plays this object's AudioSource, fetched in Start, on every collision regardless of what was
/// hit.
/// </summary>
public class SoundHit : MonoBehaviour {

	public string targetTag;
	
	private AudioSource audios;
	
	// Use this for initialization
	void Start () {
		audios=transform.GetComponent<AudioSource>();
	}
	
	void OnCollisionEnter (Collision collision) {
	
		audios.Play();
	}
}
