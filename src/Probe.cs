/*
 * Any trigger contact calls forceDequence on the assigned AutoPilot receiver.
 */
using UnityEngine;

public class Probe : MonoBehaviour
{
    public AutoPilot receiver;
    private void OnTriggerEnter(Collider other)
    {
       receiver.forceDequence();
    }
}
