/*
 * Singleton that tracks whether each player is alive or murdered and ends the run. Awake finds the
 * two player collider objects by tag and clears AutoPilot's queues. playerDies deactivates a
 * player and either records a murder or offers the survivor a revival through MonsterReborn.
 * Update loads the high-score scene once both players are dead. In demo mode it loads the main
 * menu instead, which any key press also triggers.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameController : MonoBehaviour
{
    public static GameController instance;
    public int playerRotationSpeed = 10;

    [HideInInspector]
    public bool gameIsRunning;

    public bool demoIsRunning;

    private GameObject[] players;

    public bool[] playerIsAlive { get; private set; }

    public void playerDies(int diedPlayer, bool murdered)
    {
        // Player indices are 0 and 1, so Abs(d-1) maps 0 to 1 and 1 to 0.
        int survivingPlayer = Mathf.Abs(diedPlayer - 1);
        playerIsAlive[diedPlayer] = false;
        players[diedPlayer].SetActive(false);
        if (murdered)
        {
            // DifficultyControl polls this flag to switch on its penalty settings.
            playerMurdered[diedPlayer] = true;
        }
        else
        {
            // A revival is offered only for a death that is not a murder, while the partner is
            // still alive.
            if (playerIsAlive[survivingPlayer])
            {
                if (GameController.instance.gameIsRunning)
                {
                    MonsterReborn.instance.youCanSaveHimMessage(survivingPlayer, players[diedPlayer]);
                }
            }
        }
    }

    public void revivePlayer(int player)
    {
        // This marks both players alive, whichever index is passed.
        playerIsAlive = new bool[] { true, true };
    }

    public bool[] playerMurdered { get; private set; }

    private void Awake()
    {
        if (instance != null)
        {
            Debug.LogError("GameController has already been instantiated");
        }
        instance = this;
        GameObject player1_co = GameObject.FindGameObjectWithTag("Player1_Col");
        GameObject player2_co = GameObject.FindGameObjectWithTag("Player2_Col");
        players = new GameObject[] { player1_co, player2_co };
        playerIsAlive = new bool[] { true, true };
        playerMurdered = new bool[2];
        gameIsRunning = true;
        AutoPilot.autoPilotBufferP1.Clear();
        AutoPilot.autoPilotBufferP2.Clear();
    }

    private void Update()
    {
        if (demoIsRunning)
        {
            if (!playerIsAlive[0] && !playerIsAlive[1] || Input.anyKeyDown)
            {
                Invoke("goToMainMenu", 0.5f);
            }
        }
        else
        {
            if (!playerIsAlive[0] && !playerIsAlive[1] && gameIsRunning == true)
            {
                // Clearing the flag first means this branch schedules the load only once. It also
                // switches CameraController into its end-of-game drift.
                gameIsRunning = false;
                Invoke("goToHighScore", 1.5f);
            }
        }
    }

    private void goToHighScore()
    {
        // Scenes are loaded by build index: 2 here and 0 for the main menu below.
        SceneManager.LoadScene(2);
    }

    private void goToMainMenu()
    {
        SceneManager.LoadScene(0);
    }
}
