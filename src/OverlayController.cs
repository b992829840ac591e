/*
 * IMGUI overlay drawn while the game runs. It shows two score labels in player colours, the
 * challenge name when one is set, readouts for speed, spawn rate and timeBlock, and it places two
 * weapon cooldown icons. The challenge name is a static string, so Challenge can set and clear it
 * without a reference to this component. An empty string means no name is shown.
 */
using UnityEngine;
using UnityEngine.UI;

public class OverlayController : MonoBehaviour
{
    public Image WeaponIcon;
    public Image WeaponIcon2;
    public PlayerController6Pistes player1;
    public PlayerController6Pistes player2;

    private GUIStyle guiStyleP1 = new GUIStyle();
    private GUIStyle guiStyleP2 = new GUIStyle();
    private GUIStyle challengeStyle = new GUIStyle();
    public static string challengeName;

    void OnGUI()
    {
        if (GameController.instance.gameIsRunning)
        {
            if (challengeName != string.Empty)
            {
                // Font size scales with screen width, so a screen 1920 pixels wide gives size 64.
                challengeStyle.fontSize = Screen.width / 30;
                challengeStyle.normal.textColor = Color.red;
                challengeStyle.alignment = TextAnchor.MiddleCenter;
                GUI.Label(new Rect(Screen.width / 2 - 100, Screen.height / 10, 200, 100), challengeName + string.Empty, challengeStyle);
            }
            guiStyleP1.fontSize = Screen.width / 30;
            guiStyleP1.normal.textColor = Color.yellow;
            guiStyleP2.fontSize = Screen.width / 30;
            guiStyleP2.normal.textColor = Color.blue;

            // Each score label is a tenth of the screen wide and centred on the quarter or
            // three-quarter mark, so a screen 1920 wide gives x = 384 and x = 1344 with width 192.
            GUI.Label(new Rect(Screen.width / 4 - (Screen.width / 10) / 2, 0, Screen.width / 10, Screen.height / 10), string.Empty + Score.instance.publicScores[0], guiStyleP1);
            GUI.Label(new Rect(Screen.width / 4 * 3 - (Screen.width / 10) / 2, 0, Screen.width / 10, Screen.height / 10), string.Empty + Score.instance.publicScores[1], guiStyleP2);

            GUI.Label(new Rect(Screen.width / 2 - 100, 10, 200, 20), "GameObjectSpeed: " + DifficultyControl.instance.objectMovingSpeed);
            GUI.Label(new Rect(Screen.width / 2 - 100, 30, 200, 20), "spawnRate: " + DifficultyControl.instance.objectSpawnRate + " tick/spawn");
            GUI.Label(new Rect(Screen.width / 2 - 100, 50, 200, 40), "timeBlock: " + GenerateurModel.instance.timeBlock);

            WeaponIcon.transform.position = new Vector3(Screen.width / 4, (Screen.height / 10) * 9, 0);
            WeaponIcon2.transform.position = new Vector3(Screen.width / 4 * 3, (Screen.height / 10) * 9, 0);
        }
    }

    void Update()
    {
        if (GameController.instance.gameIsRunning)
        {
            // The fill runs from 0 just after arming to 1 once the cooldown has run out, because
            // currentCooldown counts up to weaponCooldownTime.
            WeaponIcon.fillAmount = ((player1.currentCooldown) / (player1.weaponCooldownTime));
            WeaponIcon2.fillAmount = ((player2.currentCooldown) / (player2.weaponCooldownTime));
        }
    }

    void Start()
    {
        challengeName = string.Empty;
    }

    


    public static void ShowChallenge(string name)
    {
        challengeName = name;


    }

    public static void StopShowChallenge()
    {
        challengeName = string.Empty;
    }
}
