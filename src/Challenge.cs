/*
 * A spinning pickup that, on contact, applies one of four random effects to the board or the
 * scores and shows the effect's name on both overlays. After challengeNameDuration seconds it
 * hides the name and destroys itself. Until it is touched it destroys itself past x = -40. Contact
 * clears that check, so the object lives long enough for the coroutine to finish. The pickup and
 * wall prefabs are what turnWallIntoPickups and turnPickupsIntoWalls spawn in place of the objects
 * they remove.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Challenge : ObjectController
{
    const int maxChallengeNumber = 4;

    public GameObject pickup;
    public GameObject wall;

    private GUIStyle style;


    Vector3 rotationVector;

    bool selfDestruction = true;
    float challengeNameDuration = 1f;



    void Start()
    {

        rotationVector = new Vector3(0f, 0f, 30f);
        rotationVector *= 2 * Time.fixedDeltaTime;
    }

    public override void Update()
    {
        transform.Rotate(rotationVector);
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
        // Two separate Random.value draws are used. Their difference lies between -1 and 100, so
        // after % 4 and truncation to int the number is always 0 to 3, one for each case below.
        int challengeNumber = (int)((Random.value * 100 - Random.value * 100 % 1) % maxChallengeNumber);
        challenge(challengeNumber);
        kickOffFX();
        StartCoroutine(endChallenge());
    }

    void challenge(int challengeNumber)
    {

        switch (challengeNumber)
        {

            case 0:
                turnWallIntoPickups();
                SaiyajinOverlay.instance.ShowChallenge("Turn Walls Into Pickups");
                OverlayController.ShowChallenge("Turn Walls Into Pickups");
                break;
            case 1:
                WinScore();
                SaiyajinOverlay.instance.ShowChallenge("Add Score for all Players");
                OverlayController.ShowChallenge("Add Score for all Players");
                break;

            case 2:
                turnPickupsIntoWalls();
                SaiyajinOverlay.instance.ShowChallenge("Turn Pickups Into Walls");
                OverlayController.ShowChallenge("Turn Pickups Into Walls");
                break;
            case 3:
                onePlayerLoseRandomScore();
                SaiyajinOverlay.instance.ShowChallenge("Random Player Lose Random Score");
                OverlayController.ShowChallenge("Random Player Lose Random Score");
                break;
            default:
                break;

        }
        print("challenge " + challengeNumber);
    }

    void turnWallIntoPickups()
    {

        // Every object tagged Obstacle_Col in the scene is replaced by a pickup instance at the
        // same position.
        GameObject[] gameObjects = GameObject.FindGameObjectsWithTag("Obstacle_Col");
        for (var i = 0; i < gameObjects.Length; i++)
        {
            if (gameObjects[i] != null)
            {
                Instantiate(pickup, gameObjects[i].transform.position, Quaternion.identity);
                Destroy(gameObjects[i]);
            }
        }
    }

    void WinScore()
    {
        // Each player gains a tenth of their current score, truncated, so a score of 1234 gains
        // 123.
        Score.instance.gainScore(0, (int) (Score.instance.publicScores[0] * 0.1));
        Score.instance.gainScore(1, (int) (Score.instance.publicScores[1] * 0.1));
    }

     void turnPickupsIntoWalls() {

        GameObject[] gameObjects = GameObject.FindGameObjectsWithTag("Pickups");
        for (var i = 0; i < gameObjects.Length; i++)
        {
            if (gameObjects[i] != null)
            {
                // Only pickups still to the right of x = -30 become walls.
                // The challenge itself stays, so endChallenge can hide its name.
                if (gameObjects[i].transform.position.x > -30 && gameObjects[i] != gameObject)
                {
                    Instantiate(wall, gameObjects[i].transform.position, Quaternion.identity);
                    Destroy(gameObjects[i]);
                }
                
            }
        }
    }

    void onePlayerLoseRandomScore()
    {

        var random = Random.value;
        // The loss is drawn separately from the choice of side and runs from 0 to 5000, so a draw
        // of 0.42 gives 2100.
        int scoreLoss = (int)(Random.value * 5000);

        // A draw below 0.5 takes the score from player 0, otherwise from player 1.
        if (random < 0.5)
        {
            Score.instance.loseScore(0, scoreLoss, false);
        }
        else
        {
            Score.instance.loseScore(1, scoreLoss, false);
        }
    }

    IEnumerator endChallenge()
    {
        // The name set by challenge stays on screen for this wait, then both overlays are cleared.
        yield return new WaitForSeconds(challengeNameDuration);
        OverlayController.StopShowChallenge();
        SaiyajinOverlay.instance.StopShowChallenge();
        print("show challenge stop");
        Destroy(this.gameObject);

    }


}
