/*
 * A pickup that wakes when a Player-tagged collider enters its trigger. It turns off its Wave and
 * enables its own Update, which pulls it onto the player while shrinking it and runs a short
 * timeline. It raises eventMorde and endEvent, hands its child particles to the player, and
 * destroys itself.
 */
using System;
using UnityEngine;
using Random = UnityEngine.Random;

public class Candy : MonoBehaviour
{
    public EventType endEvent;
    public EventType eventMorde;

    Transform target;

    Transform thisTransform;

    Wave wave;

    Transform particles;

    ParticleEmitter particleEmitter;

    AudioSource audios;

    float timer;

    bool isPlaying;

    void Awake()
    {
        transform.Rotate(Vector3.up * Random.Range(0f, 360f));
    }

    // Use this for initialization
    void Start()
    {
        // Update needs target, so it stays off until OnTriggerEnter.
        this.enabled = false;
        thisTransform = transform;
        wave = GetComponent<Wave>();
        particles = transform.GetChild(0);
        particleEmitter = particles.GetComponent<ParticleEmitter>();
        audios = particles.GetComponent<AudioSource>();
    }

    // Update is called once per frame
    void Update()
    {

        // Keeps its own z and aims 0.1 units along the player's up.
        thisTransform.position = Vector3.Lerp(thisTransform.position, new Vector3(target.position.x,
                                                                                target.position.y,
                                                                                thisTransform.position.z) + (target.up * 0.1f),
                                                                                Time.deltaTime * 20);

        thisTransform.localScale = Vector3.Lerp(thisTransform.localScale, Vector3.zero, Time.deltaTime * 5);

        // Timeline: hide at 0.15 s, then play the sound and raise eventMorde once after 0.2 s,
        // then raise endEvent and destroy after 0.25 s.
        if (timer > 0.15f)
        {
            renderer.enabled = false;
        }

        if (timer > 0.2f && !isPlaying)
        {
            audios.Play();
            GameGUI.GAME_EVENT(this.eventMorde);
            isPlaying = true;
        }

        if (timer > 0.25f)
        {
            GameGUI.GAME_EVENT(this.endEvent);

            // Reparented so the emitter outlives this object.
            particles.parent = target;
            particleEmitter.emit = true;
            Destroy(this.gameObject);
        }

        timer += Time.deltaTime;

    }

    void OnTriggerEnter(Collider other)
    {

        if (other.tag == "Player")
        {
            target = other.transform;
            this.enabled = true;
            wave.enabled = false;
        }

    }
}
