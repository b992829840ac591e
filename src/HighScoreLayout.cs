/*
 * Shows the two-column high-score table and, when HighScoreControler.needNameInHighScore is set,
 * first lets two players type names at once on on-screen keyboards. sceneState picks the mode: 1
 * is name entry, 0 is the table with two options, and any other value falls back to 0. Update
 * reads keys and changes state, and OnGUI draws from that same state, so both read sceneState,
 * etat and the four cursor fields. A confirm key in either keyboard fills in missing names, calls
 * HighScoreControler.AddScore and SaveScore, and switches to the table.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class HighScoreLayout : MonoBehaviour
{

    /// <summary>
    /// Highlighted table option: 0 is "Retour menu" and 1 is quit; other values are reset to 0 in
    /// Update and drawn as option 0 in OnGUI.
    /// </summary>
    int etat = 0;
    /// <summary>
    /// Font size, colour and alignment of these styles are rewritten in code, so those Inspector
    /// values are overridden.
    /// </summary>
    public GUIStyle scoreStyle = new GUIStyle();
    public GUIStyle titreStyle = new GUIStyle();

    public GUIStyle buttonStyle = new GUIStyle();
    public GUIStyle selectorStyle = new GUIStyle();

    /// <summary>
    /// Worked out once when the component is created: at 1920x1080 the play button's box is at y
    /// 824 to 884 and quit at 904 to 964, each 300 wide from x 810.
    /// </summary>
    int playButtonX = Screen.width / 2 - 150;
    int playButtonY = Screen.height / 10 * 8 - 40;
    int quitButtonX = Screen.width / 2 - 150;
    int quitButtonY = Screen.height / 10 * 8 + 40;

    /// <summary>
    /// Scaled to zero in table mode to hide it; nothing here scales it back.
    /// </summary>
    public Image backGround;

    /// <summary>
    /// Width of one player's half; set at creation and recomputed in Start.
    /// </summary>
    int leftHalfScreen = Screen.width / 2;
    public GUIStyle NameInputStyle = new GUIStyle();
    public GUIStyle NameLabelStyle = new GUIStyle();
    public GUIStyle clavierButtonStyle = new GUIStyle();
    /// <summary>
    /// These must match the keyboard: each row array holds 11 keys and there are 3 rows, and the
    /// drawing loops and cursor wraparound use these counts.
    /// </summary>
    int keybordColNumber = 11;
    int keybordLineNumber = 3;
    /// <summary>
    /// The keys are read by position: in the controller, column 10 of row 0 deletes, column 10 of
    /// row 2 confirms, and every other key, including column 10 of row 1, is added as text.
    /// </summary>
    string[] keybordLine1 = new string[]{"a", "z", "e", "r", "t", "y", "u", "i", "o", "p", "←" };
    string[] keybordLine2 = new string[]{"q", "s", "d", "f", "g", "h", "j", "k", "l", "m", "€" };
    string[] keybordLine3 = new string[]{"w", "x", "c", "v", "b", "n", "®", "©", "ɣ", "ˣ", "↵" };
    /// <summary>
    /// Rows are filled only in Start when a name is needed; the same block sets sceneState to 1,
    /// the only mode that reads them.
    /// </summary>
    string[][] keybord = new string[3][];
    int sceneState = 0;
    int keyboardColState1 = 0;
    int keyboardLineState1 = 0;
    int keyboardColState2 = 0;
    int keyboardLineState2 = 0;
    /// <summary>
    /// Static, so the values outlive this component; both start as the placeholder "Enter your
    /// name" during name entry.
    /// </summary>
    public static string playerName;
    public static string playerName2;
    /// <summary>
    /// Also used as the row count of the table, the limit on name length, the column of the delete
    /// and confirm keys, a divisor of screen height, and the frame-rate target, so changing it
    /// moves all of these.
    /// </summary>
    const int maxNameNumber = 10;

    void OnGUI()
    {
        switch (sceneState)
        {
            case 0:
                // The check skips rewriting the scale on every GUI event once it is already zero.
                if (backGround.transform.localScale != new Vector3(0, 0, 0))
                {
                    backGround.transform.localScale = new Vector3(0, 0, 0);
                }

                // Sizes follow screen width: at 1920 wide the title is 96 and the scores are 38.
                titreStyle.fontSize = Screen.width / 20;
                titreStyle.normal.textColor = Color.white;
                titreStyle.alignment = TextAnchor.MiddleCenter;
                GUI.Label(new Rect(Screen.width / 2 - 100, Screen.height / 20, 200, 100), "Trayinia", titreStyle);

                scoreStyle.fontSize = Screen.width / 50;
                scoreStyle.normal.textColor = Color.white;
                scoreStyle.alignment = TextAnchor.MiddleCenter;


                // At 1920x1080: HalfScreen 960 and spacingBox 274, so the left column's x is 480 -
                // 48 + 274 = 706 and the right's is 480 - 48 + 960 - 274 = 1118, each 96 wide;
                // rows start at y 360 and step by 36.
                int HalfScreen = Screen.width / 2;
                int spacingBox = Screen.width / 7;
                for (int i = 0; i < maxNameNumber; i++)
                {
                    // Left column: first name list with score column 0. Right column: second name
                    // list with score column 1, row by row.
                    GUI.Label(new Rect(HalfScreen / 2 - HalfScreen / maxNameNumber / 2 + spacingBox, Screen.height / 30 * (maxNameNumber + 0 + i), HalfScreen / maxNameNumber, Screen.height / 30), HighScoreControler.playerNames1[i] + ": " + HighScoreControler.highScores[i][0], scoreStyle);
                    GUI.Label(new Rect(HalfScreen / 2 - HalfScreen / maxNameNumber / 2 + HalfScreen - spacingBox, Screen.height / 30 * (maxNameNumber + 0 + i), HalfScreen / maxNameNumber, Screen.height / 30), HighScoreControler.playerNames2[i] + ": " + HighScoreControler.highScores[i][1], scoreStyle);
                }

                // The highlight is an empty button drawn first, so the labelled button drawn after
                // it lies on top; its click result is ignored.
                selectorStyle.fontSize = Screen.width / 50;
                switch (etat)
                {
                    case 0:
                        GUI.Button(new Rect(playButtonX, playButtonY, 300, 60), string.Empty, selectorStyle);
                        break;
                    case 1:
                        GUI.Button(new Rect(quitButtonX, quitButtonY, 300, 60), string.Empty, selectorStyle);
                        break;
                    default:
                        GUI.Button(new Rect(playButtonX, playButtonY, 300, 60), string.Empty, selectorStyle);
                        break;
                }
                buttonStyle.normal.textColor = Color.white;
                buttonStyle.fontSize = Screen.width / 50;
                buttonStyle.alignment = TextAnchor.MiddleCenter;
                // A mouse click here does the same as the confirm keys in Update.
                if (GUI.Button(new Rect(playButtonX, playButtonY, 300, 60), "Retour menu", buttonStyle))
                {
                    LoadScene();
                }
                if (GUI.Button(new Rect(quitButtonX, quitButtonY, 300, 60), "I got enough", buttonStyle))
                {
                    QuitGame();
                }
                break;
            case 1:
                // Both keyboards are drawn every frame, so both players see their own half.
                PlayerNameScene(1);
                PlayerNameScene(2);
                break;
            default:
                sceneState = 0;
                break;
        }
    }

    void showHighScore()
    {
        // The score is added before saving, so the saved data includes this game, and the table is
        // shown only after that.
        HighScoreControler.AddScore();
        HighScoreControler.SaveScore();
        sceneState = 0;
    }

    public void LoadScene()
    {
        // Build index 0, opened from the "Retour menu" option.
        SceneManager.LoadScene(0);
    }
    public void QuitGame()
    {
        Application.Quit();
    }

    /// <summary>
    /// Draws one player's name, cursor and 33 keys; player 2's layout is player 1's moved right by
    /// leftHalfScreen.
    /// </summary>
    void PlayerNameScene(int player)
    {
        if (player == 1)
        {
            // At 1920x1080: x = 480 - 320 + 18 = 178, y = 432 - 45 = 387, in a 640 by 135 box.
            GUI.Label(new Rect(leftHalfScreen / 2 - Screen.width / 3 / 2 + 18, Screen.height / maxNameNumber * 4 - Screen.height / 8 / 3, Screen.width / 3, Screen.height / 8), playerName, NameInputStyle);
            // The cursor uses the same rectangle as the key at its column and line and is drawn
            // before the keys, so the key label shows over it.
            GUI.Button(new Rect(leftHalfScreen / 22 * (keyboardColState1 + 7) - 25, Screen.height / maxNameNumber * (keyboardLineState1 + 6) - 25, leftHalfScreen / 12, Screen.height / 12), string.Empty, selectorStyle);
            for (var keyboardLine = 0; keyboardLine < keybordLineNumber; keyboardLine++)
            {
                for (var keybordCol = 0; keybordCol < keybordColNumber; keybordCol++)
                {
                    // At 1920 wide, column 0 is at x 276 and column 10 at x 706; lines sit at y
                    // 623, 731 and 839 on a 1080 screen. Labels are upper-cased only for display;
                    // the lower-case string is what gets typed.
                    GUI.Button(new Rect(leftHalfScreen / 22 * (keybordCol + 7) - 25, Screen.height / maxNameNumber * (keyboardLine + 6) - 25, leftHalfScreen / 12, Screen.height / 12), keybord[keyboardLine][keybordCol].ToUpper(), clavierButtonStyle);
                }

            }
        }
        else if (player == 2)
        {
            // Same geometry, plus leftHalfScreen on x (960 at 1920 wide).
            GUI.Label(new Rect(leftHalfScreen / 2 - Screen.width / 3 / 2 + leftHalfScreen + 18, Screen.height / maxNameNumber * 4 - Screen.height / 8 / 3, Screen.width / 3, Screen.height / 8), playerName2, NameInputStyle);
            GUI.Button(new Rect(leftHalfScreen / 22 * (keyboardColState2 + 7) - 25 + leftHalfScreen, Screen.height / maxNameNumber * (keyboardLineState2 + 6) - 25, leftHalfScreen / 12, Screen.height / 12), string.Empty, selectorStyle);
            for (var keyboardLine = 0; keyboardLine < keybordLineNumber; keyboardLine++)
            {
                for (var keybordCol = 0; keybordCol < keybordColNumber; keybordCol++)
                {
                    GUI.Button(new Rect(leftHalfScreen / 22 * (keybordCol + 7) - 25 + leftHalfScreen, Screen.height / maxNameNumber * (keyboardLine + 6) - 25, leftHalfScreen / 12, Screen.height / 12), keybord[keyboardLine][keybordCol].ToUpper(), clavierButtonStyle);
                }

            }
        }
    }

    void virtualKeyboardStateMachine(int player)
    {
        if (player == 1)
        {
            switch (keyboardLineState1)
            {
                case 0:
                    switch (keyboardColState1)
                    {
                        case 0:
                            virtualKeyboardcontroller(player);
                            break;
                        case 1:
                            virtualKeyboardcontroller(player);
                            break;
                        case 2:
                            virtualKeyboardcontroller(player);
                            break;
                        case 3:
                            virtualKeyboardcontroller(player);
                            break;
                        case 4:
                            virtualKeyboardcontroller(player);
                            break;
                        case 5:
                            virtualKeyboardcontroller(player);
                            break;
                        case 6:
                            virtualKeyboardcontroller(player);
                            break;
                        case 7:
                            virtualKeyboardcontroller(player);
                            break;
                        case 8:
                            virtualKeyboardcontroller(player);
                            break;
                        case 9:
                            virtualKeyboardcontroller(player);
                            break;
                        case 10:
                            virtualKeyboardcontroller(player);
                            break;
                        default:
                            keyboardLineState1 = 0;
                            break;
                    }
                    break;
                case 1:
                    switch (keyboardLineState1)
                    {
                        case 0:
                            virtualKeyboardcontroller(player);
                            break;
                        case 1:
                            virtualKeyboardcontroller(player);
                            break;
                        case 2:
                            virtualKeyboardcontroller(player);
                            break;
                        case 3:
                            virtualKeyboardcontroller(player);
                            break;
                        case 4:
                            virtualKeyboardcontroller(player);
                            break;
                        case 5:
                            virtualKeyboardcontroller(player);
                            break;
                        case 6:
                            virtualKeyboardcontroller(player);
                            break;
                        case 7:
                            virtualKeyboardcontroller(player);
                            break;
                        case 8:
                            virtualKeyboardcontroller(player);
                            break;
                        case 9:
                            virtualKeyboardcontroller(player);
                            break;
                        case 10:
                            virtualKeyboardcontroller(player);
                            break;
                        default:
                            keyboardLineState1 = 0;
                            break;
                    }
                    break;
                case 2:
                    switch (keyboardLineState1)
                    {
                        case 0:
                            virtualKeyboardcontroller(player);
                            break;
                        case 1:
                            virtualKeyboardcontroller(player);
                            break;
                        case 2:
                            virtualKeyboardcontroller(player);
                            break;
                        case 3:
                            virtualKeyboardcontroller(player);
                            break;
                        case 4:
                            virtualKeyboardcontroller(player);
                            break;
                        case 5:
                            virtualKeyboardcontroller(player);
                            break;
                        case 6:
                            virtualKeyboardcontroller(player);
                            break;
                        case 7:
                            virtualKeyboardcontroller(player);
                            break;
                        case 8:
                            virtualKeyboardcontroller(player);
                            break;
                        case 9:
                            virtualKeyboardcontroller(player);
                            break;
                        case 10:
                            virtualKeyboardcontroller(player);
                            break;
                        default:
                            keyboardLineState1 = 0;
                            break;
                    }
                    break;
                default:
                    keyboardColState1 = 0;
                    break;
            }
        }
        else if (player == 2)
        {
            switch (keyboardLineState2)
            {
                case 0:
                    switch (keyboardColState2)
                    {
                        case 0:
                            virtualKeyboardcontroller(player);
                            break;
                        case 1:
                            virtualKeyboardcontroller(player);
                            break;
                        case 2:
                            virtualKeyboardcontroller(player);
                            break;
                        case 3:
                            virtualKeyboardcontroller(player);
                            break;
                        case 4:
                            virtualKeyboardcontroller(player);
                            break;
                        case 5:
                            virtualKeyboardcontroller(player);
                            break;
                        case 6:
                            virtualKeyboardcontroller(player);
                            break;
                        case 7:
                            virtualKeyboardcontroller(player);
                            break;
                        case 8:
                            virtualKeyboardcontroller(player);
                            break;
                        case 9:
                            virtualKeyboardcontroller(player);
                            break;
                        case 10:
                            virtualKeyboardcontroller(player);
                            break;
                        default:
                            keyboardLineState2 = 0;
                            break;
                    }
                    break;
                case 1:
                    switch (keyboardLineState2)
                    {
                        case 0:
                            virtualKeyboardcontroller(player);
                            break;
                        case 1:
                            virtualKeyboardcontroller(player);
                            break;
                        case 2:
                            virtualKeyboardcontroller(player);
                            break;
                        case 3:
                            virtualKeyboardcontroller(player);
                            break;
                        case 4:
                            virtualKeyboardcontroller(player);
                            break;
                        case 5:
                            virtualKeyboardcontroller(player);
                            break;
                        case 6:
                            virtualKeyboardcontroller(player);
                            break;
                        case 7:
                            virtualKeyboardcontroller(player);
                            break;
                        case 8:
                            virtualKeyboardcontroller(player);
                            break;
                        case 9:
                            virtualKeyboardcontroller(player);
                            break;
                        case 10:
                            virtualKeyboardcontroller(player);
                            break;
                        default:
                            keyboardLineState2 = 0;
                            break;
                    }
                    break;
                case 2:
                    switch (keyboardLineState2)
                    {
                        case 0:
                            virtualKeyboardcontroller(player);
                            break;
                        case 1:
                            virtualKeyboardcontroller(player);
                            break;
                        case 2:
                            virtualKeyboardcontroller(player);
                            break;
                        case 3:
                            virtualKeyboardcontroller(player);
                            break;
                        case 4:
                            virtualKeyboardcontroller(player);
                            break;
                        case 5:
                            virtualKeyboardcontroller(player);
                            break;
                        case 6:
                            virtualKeyboardcontroller(player);
                            break;
                        case 7:
                            virtualKeyboardcontroller(player);
                            break;
                        case 8:
                            virtualKeyboardcontroller(player);
                            break;
                        case 9:
                            virtualKeyboardcontroller(player);
                            break;
                        case 10:
                            virtualKeyboardcontroller(player);
                            break;
                        default:
                            keyboardLineState2 = 0;
                            break;
                    }
                    break;
                default:
                    keyboardColState2 = 0;
                    break;
            }
        }
    }

    /// <summary>
    /// Called every frame for each player from Update; handles that player's cursor moves and key
    /// presses.
    /// </summary>
    void virtualKeyboardcontroller(int player)
    {
        if (player == 1)
        {
            if (Input.GetKeyDown(KeyCode.S))
            {
                if (keyboardLineState1 == keybordLineNumber - 1)
                {
                    keyboardLineState1 = 0;
                }
                else
                {
                    keyboardLineState1++;
                }
            }
            // Right wraps from column 10 back to 0.
            if (Input.GetKeyDown(KeyCode.D))
            {
                if (keyboardColState1 == keybordColNumber - 1)
                {
                    keyboardColState1 = 0;
                }
                else
                {
                    keyboardColState1++;
                }
            }
            // Both Q and A move left and both Z and W move up, so the same keys work on AZERTY and
            // QWERTY positions.
            if (Input.GetKeyDown(KeyCode.Q) || Input.GetKeyDown(KeyCode.A))
            {
                if (keyboardColState1 == 0)
                {
                    keyboardColState1 = keybordColNumber - 1;
                }
                else
                {
                    keyboardColState1--;
                }
            }
            if (Input.GetKeyDown(KeyCode.Z) || Input.GetKeyDown(KeyCode.W))
            {
                if (keyboardLineState1 == 0)
                {
                    keyboardLineState1 = keybordLineNumber - 1;
                }
                else
                {
                    keyboardLineState1--;
                }
            }
            // Space presses the key under player 1's cursor.
            if (Input.GetKeyDown(KeyCode.Space))
            {
                // The placeholder is cleared first, so the delete and confirm checks below see an
                // empty name and not the placeholder.
                if (playerName == "Enter your name")
                {
                    playerName = string.Empty;
                }
                if (keyboardLineState1 == 0 && keyboardColState1 == maxNameNumber)
                {
                    // Without this check, Remove would get -1 on an empty name and throw.
                    if (playerName.Length != 0)
                    {
                        playerName = playerName.Remove(playerName.Length - 1);
                    }
                }
                else if (keyboardLineState1 == 2 && keyboardColState1 == maxNameNumber)
                {
                    // The placeholder was cleared above, so an empty check is enough for this
                    // player's own name.
                    if (playerName.Length == 0)
                    {
                        playerName = "Unknow";
                    }
                    // The other player's name may still hold the placeholder, so both cases are
                    // replaced.
                    if ((playerName2.Length == 0)||(playerName2 == "Enter your name"))
                    {
                        playerName2 = "Unknow2";
                    }
                    // Either player's confirm ends entry for both; the other name is kept as typed
                    // so far.
                    showHighScore();
                }
                else if (playerName.Length <= maxNameNumber)
                {
                    // A character is added while the name has at most 10 characters, so a name can
                    // reach 11.
                    playerName += keybord[keyboardLineState1][keyboardColState1];
                }
            }
        }
        if (player == 2)
        {
            // Player 2 uses the arrow keys, with the same wrapping as player 1.
            if (Input.GetKeyDown(KeyCode.DownArrow))
            {
                if (keyboardLineState2 == keybordLineNumber - 1)
                {
                    keyboardLineState2 = 0;
                }
                else
                {
                    keyboardLineState2++;
                }
            }
            if (Input.GetKeyDown(KeyCode.RightArrow))
            {
                if (keyboardColState2 == keybordColNumber - 1)
                {
                    keyboardColState2 = 0;
                }
                else
                {
                    keyboardColState2++;
                }
            }
            if (Input.GetKeyDown(KeyCode.LeftArrow))
            {
                if (keyboardColState2 == 0)
                {
                    keyboardColState2 = keybordColNumber - 1;
                }
                else
                {
                    keyboardColState2--;
                }
            }
            if (Input.GetKeyDown(KeyCode.UpArrow))
            {
                if (keyboardLineState2 == 0)
                {
                    keyboardLineState2 = keybordLineNumber - 1;
                }
                else
                {
                    keyboardLineState2--;
                }
            }
            // Keypad 0 presses player 2's key, with the same delete, confirm and append rules as
            // Space.
            if (Input.GetKeyDown(KeyCode.Keypad0))
            {
                if (playerName2 == "Enter your name")
                {
                    playerName2 = string.Empty;
                }
                if (keyboardLineState2 == 0 && keyboardColState2 == maxNameNumber)
                {
                    if (playerName2.Length != 0)
                    {
                        playerName2 = playerName2.Remove(playerName2.Length - 1);
                    }
                }
                else if (keyboardLineState2 == 2 && keyboardColState2 == maxNameNumber)
                {
                    if (playerName2.Length == 0)
                    {
                        playerName2 = "Unknow2";
                    }
                    // Mirror of the check above, for player 1's name.
                    if ((playerName.Length == 0) || (playerName == "Enter your name"))
                    {
                        playerName = "Unknow";
                    }
                    showHighScore();
                }
                else if (playerName2.Length <= maxNameNumber)
                {
                    playerName2 += keybord[keyboardLineState2][keyboardColState2];                   
                }
            }
        }

    }

    void Start()
    {
        // At 1920 wide the label, input and key fonts come out at 38, 48 and 32.
        leftHalfScreen = Screen.width / 2;
        NameLabelStyle.fontSize = leftHalfScreen / 25;
        NameLabelStyle.alignment = TextAnchor.MiddleCenter;
        NameLabelStyle.normal.textColor = Color.white;
        NameInputStyle.fontSize = leftHalfScreen / 20;
        NameInputStyle.alignment = TextAnchor.MiddleCenter;
        NameInputStyle.normal.textColor = Color.white;
        clavierButtonStyle.fontSize = leftHalfScreen / 30;
        clavierButtonStyle.alignment = TextAnchor.MiddleCenter;
        clavierButtonStyle.normal.textColor = Color.white;
        // Sets the frame rate target to 10.
        Application.targetFrameRate = maxNameNumber;
            // Defaults to the table and switches to name entry only when a name is needed.
            sceneState = 0;
            if (HighScoreControler.needNameInHighScore)
            {
                etat = 0;
                // Rows are set before sceneState becomes 1, because the first OnGUI in that mode
                // indexes them.
                keybord[0] = keybordLine1;
                keybord[1] = keybordLine2;
                keybord[2] = keybordLine3;
                sceneState = 1;
                keyboardColState1 = 0;
            keyboardLineState1 = 0;
            keyboardColState2 = 0;
            keyboardLineState2 = 0;
                etat = 0;
                // Placeholder text that the first confirm press clears and that the confirm path
                // treats as no name.
                playerName = "Enter your name";
                playerName2 = "Enter your name";
            }
        
    }

    void Update()
    {
        switch (sceneState)
        {
            case 0:
                // Only two options exist, so up and down both move to the other one.
                switch (etat)
                {
                    case 0:
                        if (Input.GetKeyDown(KeyCode.DownArrow) || Input.GetKeyDown(KeyCode.S))
                        {
                            etat += 1;
                        }
                        if (Input.GetKeyDown(KeyCode.UpArrow) || Input.GetKeyDown(KeyCode.Z))
                        {
                            etat += 1;
                        }
                        // Confirm on option 0 goes back to scene 0; on option 1 it quits.
                        if (Input.GetKeyDown(KeyCode.Keypad0) || Input.GetKeyDown(KeyCode.Space) || Input.GetKeyDown(KeyCode.Return))
                        {
                            LoadScene();
                        }
                        break;
                    case 1:
                        if (Input.GetKeyDown(KeyCode.DownArrow) || Input.GetKeyDown(KeyCode.S))
                        {
                            etat -= 1;
                        }
                        if (Input.GetKeyDown(KeyCode.UpArrow) || Input.GetKeyDown(KeyCode.Z))
                        {
                            etat -= 1;
                        }
                        if (Input.GetKeyDown(KeyCode.Keypad0) || Input.GetKeyDown(KeyCode.Space) || Input.GetKeyDown(KeyCode.Return))
                        {
                            QuitGame();
                        }
                        break;
                    default:
                        etat = 0;
                        break;
                }
                break;
            case 1:
                // Both controllers run each frame so the two players can type at the same time.
                virtualKeyboardcontroller(1);
                virtualKeyboardcontroller(2);
                break;
            default:
                sceneState = 0;
                break;
        }
    }

}
