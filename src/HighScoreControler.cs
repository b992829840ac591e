using UnityEngine;

public class HighScoreControler : MonoBehaviour
{
    public static HighScoreControler instance;
    public const int highScoreMaxCount = 10;

    public static int[][] highScores = new int[highScoreMaxCount][];
    public static string[] playerNames1 = new string[highScoreMaxCount];
    public static string[] playerNames2 = new string[highScoreMaxCount];
    /// <summary>
    /// No scores until Start reads the live ones, so the class can be set up before any Score
    /// exists.
    /// </summary>
    private static int[] score = new int[2];

    public static bool needNameInHighScore;
    public static int position;

    public HighScoreControler()
    {
        if (instance != null)
        {
            Debug.LogError("Score has already been instantiated");
        }
        instance = this;
    }

    // Use this for initialization
    private void Start()
    {
        for (int row = 0; row < highScoreMaxCount; row++)
        {
            highScores[row] = new int[2];
        }
        needNameInHighScore = false;
        LoadScore();
        // The last game's scores must not be compared with the board.
        score = Score.instance.publicScores;
        position = CompareScore();
    }

    // Update is called once per frame
    private void Update()
    {
        score = Score.instance.publicScores;
        position = CompareScore();
    }

    public static void LoadScore()
    {
        for (int row = 0; row < highScoreMaxCount; row++)
        {
            for (int col = 0; col < 2; col++)
            {
                // The keys are "row,col" for scores and "Prow,col" for names. Missing entries fall
                // back to 0 and "player".
                highScores[row][col] = PlayerPrefs.HasKey(row + "," + col) ?
                    PlayerPrefs.GetInt(row + "," + col) : 0;
            }
            playerNames1[row] = PlayerPrefs.HasKey("P" + row + ",0") ?
                PlayerPrefs.GetString("P" + row + ",0") : "player";
            playerNames2[row] = PlayerPrefs.HasKey("P" + row + ",1") ?
                PlayerPrefs.GetString("P" + row + ",1") : "player";
        }
    }

    public static void AddScore()
    {
        int compteur = highScoreMaxCount;
        int position = compteur;
        int temp = Mathf.Max(score[0], score[1]);
        compteur--;
        // Scanning downward leaves position at the top-most row this score beats. If none, it
        // stays 10, meaning not ranked.
        for (compteur = highScoreMaxCount - 1; compteur >= 0; compteur--)
        {
            if (temp > Mathf.Max(highScores[compteur][0], highScores[compteur][1]))
            {
                position = compteur;
            }
        }

        if (position < 0)
        {
            position = 0;
        }

        if (position <= highScoreMaxCount)
        {
            if (position == 0 || position < 9)
            {
                // Shifts the rows below position down by one, dropping row 9. This only copies row
                // references.
                for (int i = 0 + 9; i > position; i--)
                {
                    highScores.SetValue(highScores.GetValue(i - 1), i);
                    playerNames1.SetValue(playerNames1.GetValue(i - 1), i);
                    playerNames2.SetValue(playerNames2.GetValue(i - 1), i);
                }
            }
        }

        if (position < highScoreMaxCount && position >= 0)
        {
            // Stores a reference to the live score array, not a copy.
            highScores[position] = score; //agrees with above line. Places your score in the array
            playerNames1[position] = HighScoreLayout.playerName;
            playerNames2[position] = HighScoreLayout.playerName2;
        }
    }

    public static int CompareScore()
    {
        int compteur = highScoreMaxCount;
        int position = compteur;
        int temp = Mathf.Max(score[0], score[1]); //We will compare the player score to the values in the array.
        compteur--;
        for (compteur = highScoreMaxCount - 1; compteur >= 0; compteur--)
        {
            if (temp > Mathf.Max(highScores[compteur][0], highScores[compteur][1]))
            {
                position = compteur;
            }
        }
        if (position < 0)
        {
            position =0;	//So we add a quick bit to this part so we dont break the array
        }

        if (position < highScoreMaxCount && position >=0 && !needNameInHighScore)
        {
            needNameInHighScore = true;
        }
        return position;
    }

    //Save the Scores;
    public static void SaveScore()
    {
        for (int row = 0; row < highScoreMaxCount; row++) //This saves the Array in the Player Prefs for access when the application is closed and opened.
        {
            for (int col = 0; col < 2; col++)
            {
                PlayerPrefs.SetInt(row + "," + col, highScores[row][col]);
            }
            PlayerPrefs.SetString("P" + row + ",0", playerNames1[row]);
            PlayerPrefs.SetString("P" + row + ",1", playerNames2[row]);
        }
    }
}
