/*
 * On any contact it requests one orbit from both rotation modules, then destroys itself.
 */
using UnityEngine;

public class Swap : ObjectController
{
    private void OnTriggerEnter(Collider other)
    {
        RotationModule.rotation = true;
        RotationModule2.rotation = true;
        Destroy(this.gameObject);
    }
}
