/*
 * Turns a swipe into a gust that pushes the panda's rigidbody. Input comes from the first touch on
 * iPhone, or from the left mouse button elsewhere. A press arms one gust, which fires once the
 * pointer has moved far enough from where the press began. Firing spawns windParticle at the panda
 * aimed along the swipe, adds a fixed-size push to its velocity with a speed cap, and plays a
 * random clip on the next AudioSource in turn. Separately, text shows how many frames were drawn
 * each second.
 */
using UnityEngine;

public class Wind : MonoBehaviour
{

    public GameObject windParticle;
    public Camera cam;
    public Transform panda;
    public TextMesh text;
    Vector2 startTouch;
    bool reload;
    int windCount;

    float frameCount;
    float acumulador;
    public AudioClip[] sons;
    public AudioSource[] tocador;
    int currentTocador=0;

    Vector2 currentTouch;

    // Use this for initialization
    void Start()
    {
        windCount = 10;

    }


    // Update is called once per frame
    void Update()
    {
        int touchCount = 0;
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            touchCount = Input.touchCount;
        }
        else if (Input.GetMouseButton(0))
        {
            touchCount = 1;

        }
        if (touchCount > 0)
        {  
            if (Application.platform == RuntimePlatform.IPhonePlayer)
            {
                Touch t =        Input.GetTouch(0);      
                if(t.phase==TouchPhase.Began)
                {
                    startTouch=t.position;
                    reload=true;
                }
                currentTouch=t.position;
            }
            else
            {
                if (Input.GetMouseButtonDown(0))
                {
                    startTouch = Input.mousePosition;
                    reload = true;
                }
                currentTouch = Input.mousePosition;
            }

            // 160 is a squared distance, about 12.6 pixels of drag; reload limits each press to
            // one gust.
            if ((startTouch - currentTouch).sqrMagnitude > 160 && reload)
            {

                Vector3 touchPos = cam.ScreenPointToRay(new Vector3(currentTouch.x, currentTouch.y, 0)).GetPoint(10);
                touchPos.z = 0;
             
                Instantiate(windParticle, panda.position, Quaternion.LookRotation(Vector3.forward, currentTouch - startTouch));
                reload = false;

                // A drag of (30, 40) pixels gives direction (0.6, 0.8) and push (6, 8).
                Vector3 forca =  (new Vector3((currentTouch - startTouch).x, (currentTouch - startTouch).y, 0)).normalized * 10;

                Vector3 pandaVel = panda.rigidbody.velocity;
                // Halving a fall before an upward push keeps the gust from being mostly cancelled:
                // (2, -6) plus (6, 8) becomes (8, 5).
                if (pandaVel.y < 0 && forca.y > 0)
                {
                    pandaVel.y *= 0.5f;
                }
                pandaVel += forca;

                // 196 is 14 squared, so the speed is capped at 14.
                if (pandaVel.sqrMagnitude > 196)
                {

                    pandaVel = pandaVel.normalized * 14;
                }
                panda.rigidbody.velocity = pandaVel;
               
                windCount--;

             
                // A source that is still playing is left alone, yet the index still advances, so
                // that gust makes no sound.
                if(!tocador[currentTocador].isPlaying)
                {
                    tocador[currentTocador].audio.clip = sons[Random.Range(0,sons.Length)];
                    tocador[currentTocador].pitch = Random.Range(0.9f,1.1f);
                    tocador[currentTocador].volume = Random.Range(0f,0.3f);
                    tocador[currentTocador].Play();

                }
                currentTocador++;
                if(currentTocador>=tocador.Length)
                {
                    currentTocador = 0;

                }
            }

        }

      
        acumulador += Time.deltaTime;
        frameCount++;
        // Resetting to 0 drops the leftover time, so each count covers roughly one second.
        if(acumulador>=1)
        {
            acumulador = 0;
            text.text = "FPS: "+frameCount.ToString();
            frameCount = 0;
        }
    }
}
