/*
 * Singleton that holds the live difficulty values. Awake copies the inspector's starting values.
 * Update raises the speed, narrows the gap and raises the obstacle share as the best cumulated
 * score grows. A murder locks in a harsher fixed setting for the rest of the scene. boost and
 * boostEnded scale the speed and pause the score-driven updates in between. GenerateurModel reads
 * the three ratios as percentages when filling the map.
 */
using UnityEngine;

public class DifficultyControl : MonoBehaviour
{
    public static DifficultyControl instance;
    public bool stressTest;

    [Range(55f, 80)]
    [SerializeField]
    private float initObjectMovingSpeed = 60f;

    [Range(25f, 40)]
    [SerializeField]
    private float initGapBetweenObjects = 32f;

    [Range(20, 50)]
    [SerializeField]
    private int initObstacleRatio = 30;

    [Range(30, 50)]
    [SerializeField]
    private int initPickUpRatio = 30;

    [Range(55, 100)]
    [SerializeField]
    private int initSetPieceRatio = 55;

    private const float traitorPenaltySpeed = 135f;
    private bool boosted;
    private bool traitorPenaltyEnabled;

    public float objectMovingSpeed { get; private set; }
    public float gapBetweenObjects { get; private set; }
    public int objectSpawnRate { get; private set; }
    public int obstacleRatio { get; private set; }
    public int pickUpRatio { get; private set; }
    public int setPieceRatio { get; private set; }

    private void Update()
    {
        if (!traitorPenaltyEnabled)
        {
            // Once the penalty is enabled, this whole block is skipped, so the penalty values stay
            // until the scene reloads.
            if (GameController.instance.playerMurdered[0] || GameController.instance.playerMurdered[1])
            {
                traitorPenaltyEnabled = true;
                print("Fuc*ing traitor");
                objectMovingSpeed = traitorPenaltySpeed;
                obstacleRatio = 60;
                pickUpRatio = 10;
                setPieceRatio = 10;
            }
            else if (!boosted)
            {
                int maxScore = Score.instance.maxCumulatedScore();
                updateDifficulty(maxScore);
            }
        }
        // This gives the number of physics steps between spawned objects: gap divided by distance
        // per step. It overrides changeSpawnRate every frame. Example: gap 32, speed 60 and
        // fixedDeltaTime 0.02 give 32/1.2 = 26.67, truncated to 26.
        objectSpawnRate = (int)(gapBetweenObjects / (objectMovingSpeed * Time.fixedDeltaTime));
    }

    public void updateDifficulty(float score)
    {
        if (stressTest)
        {
            objectMovingSpeed = score / 600 + initObjectMovingSpeed;
            gapBetweenObjects = initGapBetweenObjects - score / 10000;
        }
        else
        {
            // Speed grows logarithmically. Example: score 2000 gives 60 + 12.5·ln 2 ≈ 68.66, and
            // the gap drops by 0.13. For obstacleRatio the cast applies to score before the
            // division, so 25000 adds 2.
            objectMovingSpeed = initObjectMovingSpeed + 12.5f * Mathf.Log(1 + 0.0005f * score);
            gapBetweenObjects = initGapBetweenObjects - score / 15000;
            obstacleRatio = initObstacleRatio + (int)score / 10000;
        }
    }

    public void changeSpawnRate(int val)
    {
        objectSpawnRate = val;
    }

    public void boost(float factor)
    {
        boosted = true;
        // The boosted speed is truncated to an integer. After boostEnded clears the flag, the next
        // Update recomputes the speed from the score unless the penalty is on.
        objectMovingSpeed = (int)(objectMovingSpeed * factor);
    }

    public void boostEnded(float factor)
    {
        boosted = false;
        // Under the traitor penalty the speed goes back to its locked value, which a murder during
        // the boost has already set unboosted.
        objectMovingSpeed = traitorPenaltyEnabled ? traitorPenaltySpeed : (int)(objectMovingSpeed / factor);
    }

    private void Awake()
    {
        if (instance != null)
        {
            Debug.LogError("DifficultyControl has already been instantiated");
        }

        instance = this;

        // The spawn rate is taken from the inspector values before the stress-test override below
        // changes initObjectMovingSpeed. That override only takes effect through updateDifficulty.
        objectSpawnRate = (int)(initGapBetweenObjects / (initObjectMovingSpeed * Time.fixedDeltaTime));
        objectMovingSpeed = initObjectMovingSpeed;
        gapBetweenObjects = initGapBetweenObjects;
        obstacleRatio = initObstacleRatio;
        pickUpRatio = initPickUpRatio;
        setPieceRatio = initSetPieceRatio;

        if (stressTest)
        {
            initObjectMovingSpeed = 100;
            obstacleRatio = 0;
            pickUpRatio = 100;
            setPieceRatio = 0;
            print("Stress Test");
        }
    }
}
