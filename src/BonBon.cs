/*
 * Spinning collectible that the base class moves left. Any trigger contact gives 20 points to
 * player 0 for a Player1_Col collider and to player 1 otherwise, then plays its effect and
 * destroys itself.
 */
using UnityEngine;

public class BonBon : ObjectController
{
    Vector3 rotationVector;

    private void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player1_Col"))
        {
            Score.instance.gainScore(0, 20);
        }
        else
        {
            Score.instance.gainScore(1, 20);
        }

        kickOffFX();
        Destroy(this.gameObject);
    }

    void Start()
    {
        rotationVector = new Vector3(15f, 30f, 45f);
        rotationVector *= 2 * Time.fixedDeltaTime;
    }

    // Update is called once per frame
    public override void Update()
    {
        base.Update();
        transform.Rotate(rotationVector);

    }


}
