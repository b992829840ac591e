/*
 * Singleton that keeps two totals per player: scores, which can be spent or lost, and
 * cumulatedScores, which only rise and drive DifficultyControl's scaling. Each physics step adds
 * scoreMultiplier to every living player, and gainScore adds raw points scaled by the same
 * multiplier.
 */
using UnityEngine;

public class Score : MonoBehaviour
{
    public static Score instance;
    private int[] scores = new int[2];
    public int[] cumulatedScores = new int[2];
    private float scoreMultiplier = 10;

    public Score()
    {
        if (instance != null)
        {
            Debug.LogError("Score has already been instantiated");
        }
        instance = this;

        scores = new int[2];
    }

    /// <summary>
    /// Returns the live array, so callers such as MonsterReborn and HighScoreControler see every
    /// later change.
    /// </summary>
    public int[] publicScores
    {
        get
        {
            return scores;
        }
    }

    public int maxScore()
    {
        return Mathf.Max(scores[0], scores[1]);
    }

    public int maxCumulatedScore()
    {
        return Mathf.Max(cumulatedScores[0], cumulatedScores[1]);
    }

    private void FixedUpdate()
    {
        for (int i = 0; i < 2; i++)
        {
            if (GameController.instance.playerIsAlive[i])
            {
                // With the multiplier at 10 and 50 physics steps a second, a living player earns
                // 500 points per second.
                scores[i] += (int)(scoreMultiplier);
                cumulatedScores[i] += (int)(scoreMultiplier);
            }
        }
    }

    public void gainScore(int player, int rawScore)
    {
        scores[player] += (int)(scoreMultiplier * rawScore);
        cumulatedScores[player] += (int)(scoreMultiplier * rawScore);
    }

    /// <summary>
    /// This reduces only the spendable score and clamps it at zero; raw values are subtracted as
    /// given, and others are scaled by the multiplier first.
    /// </summary>
    public void loseScore(int player, int score, bool useRawValue)
    {
        if (useRawValue)
        {
            scores[player] -= score;
        }
        else
        {
            scores[player] -= (int)(scoreMultiplier * score);
        }
        scores[player] = scores[player] > 0 ? scores[player] : 0;
    }

    public void resetScoreMultiplier(float val)
    {
        // This undoes changeScoreMultipler when given the same factor. Example: 10 × 2 = 20, then
        // 20 / 2 = 10.
        scoreMultiplier /= val;
    }

    public void changeScoreMultipler(float val)
    {
        scoreMultiplier *= val;
    }

    public void betrayal(int killer, int playerBetrayed)
    {
        // The total is taken before the victim's score is zeroed. Example: 3000 + 5000 = 8000.
        int maxScore = scores[killer] + scores[playerBetrayed];
        scores[playerBetrayed] = 0;
        // The killer takes both scores, and their cumulated score rises to that total if it is
        // lower, since cumulated scores never drop.
        scores[killer] = maxScore;
        cumulatedScores[killer] = Mathf.Max(cumulatedScores[killer], maxScore);
    }
}
