/*
 * Orbits this transform around target about Vector3.left whenever the static rotation flag is set;
 * Swap sets it. Update consumes the flag by adding rotationduration to timecounter. It then orbits
 * each frame while Time.fixedTime is below timecounter, copying the target's angles each time.
 * Between orbits, timecounter follows fixedTime, so the next request starts from the present time.
 */
using UnityEngine;

public class RotationModule : MonoBehaviour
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
            
            transform.RotateAround(target.position, Vector3.left, orbitDegreesPerSec * Time.deltaTime);
            transform.eulerAngles = target.eulerAngles;
        } else
        {
            timecounter = Time.fixedTime;
        }
    }
}
