/*
 * Spins the light about the (1, 1, 0) axis at a rate tied to the current object speed while the
 * shared static flag is on. Start seeds the flag from the inspector, and the static methods let
 * other code toggle it.
 */
using UnityEngine;

public class GameLightController : MonoBehaviour
{
    private float speed;
    public bool inRotation;
    public static bool rotation;

    // Use this for initialization
    private void Start()
    {
        rotation = inRotation;
    }

    // Update is called once per frame
    private void Update()
    {
        if (rotation)
        {
            speed = DifficultyControl.instance.objectMovingSpeed;
            transform.Rotate(new Vector3(1, 1, 0) * Time.deltaTime * speed);
        }
    }

    public static void rotationLightOn()
    {
        rotation = true;
    }

    public static void rotationLightOff()
    {
        rotation = false;
    }
}
