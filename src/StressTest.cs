/*
 * Prints the current object speed to the console on every trigger contact.
 */
using UnityEngine;

public class StressTest : MonoBehaviour
{
    void OnTriggerEnter(Collider other)
    {
        print(DifficultyControl.instance.objectMovingSpeed);
    }
}
