/*
 * Rocks the camera around a fixed resting rotation. forceShake keeps it rocking until
 * cameraShakeEnds is called, and setting the static shake flag adds timeshake seconds of rocking.
 * When neither applies, it snaps back to rotation (0, 90, 0) every frame.
 */
using UnityEngine;

public class Cameracontroller6piste : MonoBehaviour {

	public static bool shake;
	public float timeshake;
	float timecounter;
	public static bool forceShake;
	private static float forceShakeInterval = 0.2f;
	private static float forceShakeStronge = 0.1f;


	public static void shakeCamera(){
		forceShakeInterval = 0.1f;
		forceShakeStronge = 0.06f;
		forceShake = true;
	}

	public static void shakeCamera(float shakeInterval, float shakeStronge) {
		forceShakeInterval = shakeInterval;
		forceShakeStronge = shakeStronge;
		forceShake = true;
	}
	
	public static void cameraShakeEnds() {
		forceShake = false;
	}
	// Use this for initialization
	void Start () {
		shake = false;
		timecounter = 0;
		forceShake = false;
	}
	
	
	// Update is called once per frame
	void Update () {
		if (forceShake)
		{
			if (Time.realtimeSinceStartup % forceShakeInterval < forceShakeInterval / 2)
			{
				transform.Rotate(new Vector3(2 * forceShakeStronge, forceShakeStronge, 15 * forceShakeStronge));
			}
			else
			{
				transform.Rotate(new Vector3(-2 * forceShakeStronge, -forceShakeStronge, -15 * forceShakeStronge));
			}
		}
		else
		{
			if (shake == true)
			{
				// Each idle frame resets timecounter to the current time, so a shake request rocks
				// the camera until now + timeshake.
				timecounter += timeshake;
				shake = false;
			}
			if (Time.fixedTime < timecounter) 
			{
				// This uses the shared interval and strength, so the values from the last
				// shakeCamera call also shape this timed shake. With the defaults of 0.2 s, it
				// turns 0.1 s each way.
				if (Time.fixedTime % forceShakeInterval < forceShakeInterval / 2)
				{
					transform.Rotate (new Vector3 (2*forceShakeStronge, forceShakeStronge, 15*forceShakeStronge));
				}
				else
				{
					transform.Rotate (new Vector3 (-2*forceShakeStronge, -forceShakeStronge, -15*forceShakeStronge));
				}
			}
			else
			{
				timecounter = Time.fixedTime;
				transform.rotation = Quaternion.Euler (0f, 90f, 0f);
			}
		}
	}
}
