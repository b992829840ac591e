/*
 * Scenery that slides left every frame at the DifficultyControl speed and destroys itself past x =
 * -40.
 */
using UnityEngine;

public class Plots : MonoBehaviour
{
    // Update is called once per frame
    void Update()
    {
        float translation = Time.deltaTime * DifficultyControl.instance.objectMovingSpeed;
        transform.position += Vector3.left * translation;

        if (transform.position.x < -40)
        {
            Destroy(this.gameObject);
        }
    }
}
