/*
 * A pickup that, once touched, raises both the score multiplier and the object speed by one factor
 * and shakes the camera. After debuffDuration seconds it undoes all three and destroys itself.
 * While untouched it destroys itself past x = -40; after contact it stays alive until the
 * coroutine has finished.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Boost : ObjectController
{

	GameObject p1;
	GameObject p2;
    float boostFactor = 1.5f;
    float debuffDuration = 2.5f;
    bool selfDestruction = true;

    void Start()
    {

    }

    public override void Update()
    {
        if (selfDestruction)
        {
            if (transform.position.x < -40)
            {
                Destroy(this.gameObject);
            }
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        selfDestruction = false;
        // A boost is taken once, so no second collider stacks it on the first before it wears off.
        GetComponent<Collider>().enabled = false;
        // Above speed 103 the factor shrinks to 145 divided by the speed, so speed 116 gives 1.25;
        // at 103 or below it stays 1.5.
        boostFactor = DifficultyControl.instance.objectMovingSpeed > 103f ? (145f/DifficultyControl.instance.objectMovingSpeed) : 1.5f;
        Score.instance.changeScoreMultipler( boostFactor);
        DifficultyControl.instance.boost(boostFactor);
        Cameracontroller6piste.shakeCamera();
        kickOffFX();
        StartCoroutine(debuffWearOff());

    }

    IEnumerator debuffWearOff()
    {
        yield return new WaitForSeconds(debuffDuration);
        Score.instance.resetScoreMultiplier( boostFactor);
        Cameracontroller6piste.cameraShakeEnds();
        DifficultyControl.instance.boostEnded(boostFactor);
        Destroy(this.gameObject);
    }

}
