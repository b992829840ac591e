/*
 * A timed orbit like RotationModule's, with its own static flag, but around the target's up axis;
 * Swap sets both flags together. Each request adds rotationduration to timecounter, and the object
 * orbits while Time.fixedTime stays below it. Otherwise timecounter is held at fixedTime.
 */
using UnityEngine;

public class RotationModule2 : MonoBehaviour
{
    public Transform target;
    public float orbitDistance = 3f;
    public float orbitDegreesPerSec = 180f;
    float timecounter;
    public float rotationduration;
    public static bool rotation = false;
    // Start is called before the first frame update
    void Start()
    {
        rotation = false;
        timecounter = 0f;
    }

    // Update is called once per frame
    void Update()
    {
        if (rotation)
        {
            timecounter += rotationduration;
            rotation = false;
        }
        if (Time.fixedTime < timecounter)
        {
            transform.RotateAround(target.position, target.up, orbitDegreesPerSec * Time.deltaTime);
            transform.eulerAngles = target.eulerAngles;
        }
        else
        {
            timecounter = Time.fixedTime;
        }
    }
}
