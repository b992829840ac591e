/*
 * Spins this object about its z axis at 0.73 times the difficulty's object speed.
 */
using UnityEngine;

public class BackGroundController : MonoBehaviour {
    float speed;
	void Update () {
        speed = DifficultyControl.instance.objectMovingSpeed * 0.73f;
	    transform.Rotate(Vector3.back * Time.deltaTime * speed);
	}
}
