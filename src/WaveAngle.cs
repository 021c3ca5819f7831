/*
 * Rocks the object about axis eixo with a sine wave around its starting local rotation.
 */
using UnityEngine;

public class WaveAngle : MonoBehaviour
{

    public Vector3 eixo;
    public float speed;
    public float scale;
    public float startTime;
    Quaternion startPos;
    Transform myTransform;
    // Use this for initialization
    void Start()
    {
        startPos= transform.localRotation ;
        myTransform = transform;
    }

	// Update is called once per frame
	void Update ()
    {
        // Resetting first makes each frame's angle absolute instead of accumulating.
        myTransform.localRotation=startPos;
        // startTime is a fraction of a cycle, since it is scaled by 2π; scale is the peak angle in
        // degrees.
        myTransform.Rotate(eixo * Mathf.Sin(Time.time * speed + Mathf.PI * 2 * startTime) * scale);

    }
}
