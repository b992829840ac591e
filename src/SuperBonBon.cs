/*
 * Collectible that spins about its y axis. Any trigger contact gives 300 points to player 0 for a
 * Player1_Col collider and to player 1 otherwise, then plays its effect and destroys itself.
 */
using UnityEngine;

public class SuperBonBon : ObjectController
{

    Vector3 rotationVector;

    private void OnTriggerEnter(Collider other)
    {
        if (other.tag.Equals("Player1_Col"))
        {
            Score.instance.gainScore(0, 300);
        }
        else
        {
            Score.instance.gainScore(1, 300);
        }

        kickOffFX();
        Destroy(this.gameObject);
    }

    void Start()
    {
        rotationVector = new Vector3(0f, 30f, 0f);
        rotationVector *= 2 * Time.fixedDeltaTime;
    }

    // Update is called once per frame
    public override void Update()
    {
        base.Update();
        transform.Rotate(rotationVector);

    }


}
