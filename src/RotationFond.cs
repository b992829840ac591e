/*
 * Spins this object about its z axis at speed degrees per second.
 */
using UnityEngine;

public class RotationFond : MonoBehaviour {
    public float speed;

	void Update () {
	    transform.Rotate(Vector3.back * Time.deltaTime * speed);
	}
}
