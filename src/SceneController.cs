/*
 * Runs the start menu: two options picked with arrows or ZS, a highlight drawn behind the chosen
 * one, and confirm to open scene 1 or quit. An idle timer starts at demoCooldown seconds and
 * counts down each frame; the navigation keys reset it. When it runs out, loadDemoScene opens
 * scene 3. OnGUI draws from etat, which Update changes from input.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class SceneController : MonoBehaviour
{
    /// <summary>
    /// Seconds left before the demo starts; set back to demoCooldown in Start, when navigating, and
    /// before loading the demo.
    /// </summary>
    float currentDemoCoolDown;
    float demoCooldown = 10;

    public GUIStyle titreStyle = new GUIStyle();
    /// <summary>
    /// The highlight grows by 15 pixels and moves by 15 / 2 = 7 in integer division, so it starts 7
    /// left and above the button and ends 8 past its right and bottom.
    /// </summary>
    int BiggerSelector = 15;
    public GUIStyle buttonStyle = new GUIStyle();
    public GUIStyle quitButtonStyle = new GUIStyle();
    public GUIStyle selectorStyle = new GUIStyle();
    /// <summary>
    /// Computed once when the component is created; at 1920x1080 play is at (890, 250) and quit at
    /// (890, 790), each 140 by 40.
    /// </summary>
    int playButtonX = Screen.width / 2 - 70;
    int playButtonY = Screen.height / 4 - 20;
    int quitButtonX = Screen.width / 2 - 70;
    int quitButtonY = Screen.height / 4 * 3 - 20;

    const int buttonSizeX = 140;
    const int buttonSizeY = 40;
    int etat = 0;

    void OnGUI()
    {
        // The highlight is drawn before the buttons so they cover it; its return value is ignored.
        selectorStyle.fontSize = Screen.width / 30;
        switch (etat)
        {
            case 0:
                GUI.Button(new Rect(playButtonX - BiggerSelector/2, playButtonY - BiggerSelector / 2, buttonSizeX+ BiggerSelector, buttonSizeY+ BiggerSelector), string.Empty, selectorStyle);
                break;
            case 1:
                GUI.Button(new Rect(quitButtonX - BiggerSelector / 2, quitButtonY - BiggerSelector / 2, buttonSizeX + BiggerSelector, buttonSizeY + BiggerSelector), string.Empty, selectorStyle);
                break;
            default:
                GUI.Button(new Rect(playButtonX - BiggerSelector/2, playButtonY - BiggerSelector / 2, buttonSizeX + BiggerSelector, buttonSizeY + BiggerSelector), string.Empty, selectorStyle);
                break;
        }
        buttonStyle.normal.textColor = Color.white;
        buttonStyle.fontSize = Screen.width / 50;  
        buttonStyle.alignment = TextAnchor.MiddleCenter;
        quitButtonStyle.normal.textColor = Color.white;
        quitButtonStyle.fontSize = Screen.width / 50;  
        quitButtonStyle.alignment = TextAnchor.MiddleCenter;
        // The buttons have no text, so what they show comes only from the styles; a click does the
        // same as the confirm keys.
        if (GUI.Button(new Rect(playButtonX, playButtonY, buttonSizeX, buttonSizeY), string.Empty, buttonStyle))
        {
            loadMainScene();
        }
        if (GUI.Button(new Rect(quitButtonX, quitButtonY, buttonSizeX, buttonSizeY), string.Empty, quitButtonStyle))
        {
            QuitGame();
        }
    }

    public void loadMainScene()
    {
        // Build index 1 is loaded for play; the demo uses index 3.
        SceneManager.LoadScene(1);
    }
    public void loadDemoScene()
    {
        // The timer is reset before leaving the scene.
        currentDemoCoolDown = demoCooldown;
        SceneManager.LoadScene(3);
    }

    public void QuitGame()
    {
        Application.Quit();
    }

    void Start()
    {
        // 60 fps target, and the cursor is hidden since the menu is driven from the keyboard.
        Application.targetFrameRate = 60;
        Cursor.visible = false;
        currentDemoCoolDown = demoCooldown;
    }

    void Update()
    {
        // Input is read only while time remains; the frame that takes the timer below zero still
        // handles keys, and the next frame loads the demo.
        if (currentDemoCoolDown >= 0)
        {
            currentDemoCoolDown -= Time.deltaTime;
            switch (etat)
            {
                // Only two options exist, so up and down both move to the other option and restart
                // the idle timer.
                case 0:
                    if (Input.GetKeyDown(KeyCode.DownArrow) || Input.GetKeyDown(KeyCode.S))
                    {
                        etat += 1;
                        currentDemoCoolDown = demoCooldown;
                    }
                    if (Input.GetKeyDown(KeyCode.UpArrow) || Input.GetKeyDown(KeyCode.Z))
                    {
                        etat += 1;
                        currentDemoCoolDown = demoCooldown;
                    }
                    // Confirm uses Keypad 0 or Space; it does not reset the timer because it
                    // leaves the scene or quits.
                    if (Input.GetKeyDown(KeyCode.Keypad0) || Input.GetKeyDown(KeyCode.Space))
                    {
                        loadMainScene();
                    }
                    break;
                case 1:
                    if (Input.GetKeyDown(KeyCode.DownArrow) || Input.GetKeyDown(KeyCode.S))
                    {
                        etat -= 1;
                        currentDemoCoolDown = demoCooldown;
                    }
                    if (Input.GetKeyDown(KeyCode.UpArrow) || Input.GetKeyDown(KeyCode.Z))
                    {
                        etat -= 1;
                        currentDemoCoolDown = demoCooldown;
                    }
                    if (Input.GetKeyDown(KeyCode.Keypad0) || Input.GetKeyDown(KeyCode.Space))
                    {
                        QuitGame();
                    }
                    break;
                default:
                    etat = 0;
                    break;
            }
        }
        else if (currentDemoCoolDown < 0)
        {
            // Logs the negative leftover time just before the demo loads.
            print(currentDemoCoolDown);
            loadDemoScene();
        }
    }
}
