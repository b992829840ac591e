/*
 * On any trigger contact it plays its effect and sets camera shake, but only when a player
 * collider hit it. It then clears CameraController.TwoPlayers and destroys itself.
 */
using UnityEngine;

public class Obstacles : ObjectController
{

    private void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player2_Col"))
        {
            kickOffFX();
            Cameracontroller6piste.shake = true;
        }

        if (other.CompareTag("Player1_Col"))
        {
            kickOffFX();
            Cameracontroller6piste.shake = true;
        }
        CameraController.TwoPlayers = false;
        Destroy(gameObject);
    }
}
