/*
 * A curve sampled over 0..1, then scaled per axis by eixos.
 */
using UnityEngine;

[System.Serializable]
public class HitCurve {
	public AnimationCurve curve;
	public Vector3 eixos;
}
