/*
 * Drives the in-game HUD for two players from shared singletons: each frame it moves both Ki bar
 * fills, copies the scores and shows the next high score to beat, while OnGUI draws the current
 * challenge name and speed, spawn-rate and timeBlock readouts. Start must run first, because it
 * registers the static instance and caches the bar RectTransforms that Update moves. Other code
 * drives the challenge label through ShowChallenge and StopShowChallenge, and tints a Ki bar with
 * reviveCountDown and revived. In demo mode, two coroutines sharing the displayMessage flag blink
 * a prompt until a timer clears it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SaiyajinOverlay : MonoBehaviour
{

	public static SaiyajinOverlay instance;
	[HideInInspector]
	public string challengeName;
	GUIStyle guiStyleP1 = new GUIStyle();
	GUIStyle guiStyleP2 = new GUIStyle();
	GUIStyle challengeStyle = new GUIStyle();
	public SaiyajinController player1;
	public SaiyajinController player2;
	public GameObject player1KiBarFillImg;
	public GameObject player2KiBarFillImg;
	RectTransform player1KiBarFillRect;
	RectTransform player2KiBarFillRect;
	public Text player1ScoreGui;
	public Text player2ScoreGui;
	public Text nextHighScore;
	public Text messageZone;
	bool displayMessage;

	void OnGUI()
	{
		if (GameController.instance.gameIsRunning == true)
		{
			// Start sets challengeName to empty, so the label only appears between ShowChallenge
			// and StopShowChallenge.
			if (challengeName != string.Empty)
			{
				// Font size scales with screen width, so a 1920-pixel-wide screen gives 1920 / 30
				// = 64.
				challengeStyle.fontSize = Screen.width / 30;
				challengeStyle.normal.textColor = Color.red;
				challengeStyle.alignment = TextAnchor.MiddleCenter;
				GUI.Label(new Rect(Screen.width / 2 - 100, Screen.height / 10, 200, 100), challengeName + "", challengeStyle);
			}
			guiStyleP1.fontSize = Screen.width / 30;
			guiStyleP1.normal.textColor = Color.yellow;
			guiStyleP2.fontSize = Screen.width / 30;
			guiStyleP2.normal.textColor = Color.blue;
			GUI.Label(new Rect(Screen.width / 2 - 100, 10, 200, 20), "GameObjectSpeed: " + DifficultyControl.instance.objectMovingSpeed);
			GUI.Label(new Rect(Screen.width / 2 - 100, 30, 200, 20), "spawnRate: " + DifficultyControl.instance.objectSpawnRate + " tick/spawn");
			GUI.Label(new Rect(Screen.width / 2 - 100, 50, 200, 40), "timeBlock: " + GenerateurModel.instance.timeBlock);
		}
	}
	
	// Update is called once per frame
	void Update()
	{
		if (GameController.instance.gameIsRunning == true)
		{
			// The bar moves right by 1.6 units per point of Ki, starting at -162, so Ki 50 puts it
			// at -162 + 80 = -82.
			player1KiBarFillRect.localPosition = new Vector2(-162 + player1.Ki * 1.6f, 0.4f);
			player2KiBarFillRect.localPosition = new Vector2(-162 + player2.Ki * 1.6f, 0.4f);
		}
		player1ScoreGui.text = Score.instance.publicScores[0] + "";
		player2ScoreGui.text = Score.instance.publicScores[1] + "";
        //scores
		if (HighScoreControler.position <= 10 && HighScoreControler.position > 0)
		{
            int i = 0;
            // Picks whichever of the two scores stored at this rank is larger; on a tie Max equals
            // entry 1, so the second player's name and score win.
            if(Mathf.Max(HighScoreControler.highScores[HighScoreControler.position - 1][0], HighScoreControler.highScores[HighScoreControler.position - 1][1]) == HighScoreControler.highScores[HighScoreControler.position - 1][1])
            {
				i = 1;
            }
            if(i == 0)
            {
				// Ranks 1 to 10 map to array slots 0 to 9.
				nextHighScore.text = HighScoreControler.playerNames1[HighScoreControler.position - 1];
            } else
            {
				nextHighScore.text = HighScoreControler.playerNames2[HighScoreControler.position - 1];
            }
			nextHighScore.text += " : " + HighScoreControler.highScores[HighScoreControler.position - 1][i] + "";

		}
		else if (HighScoreControler.position == 0)
		{
			// A position of 0 shows a fixed text, and any position outside 0 to 10 clears the
			// field.
			nextHighScore.text = "you : infinite";
		}
		else
		{
			nextHighScore.text = string.Empty;
		}
	}

	void Start()
	{
		if (SaiyajinOverlay.instance != null)
		{
			// A second overlay only logs this error and then takes over the static instance.
			Debug.LogError("SaiyajinOverlay has already been instantiated");
		}
		SaiyajinOverlay.instance = this;
		SaiyajinOverlay.instance.challengeName = string.Empty;
		SaiyajinOverlay.instance.player1KiBarFillRect = SaiyajinOverlay.instance.player1KiBarFillImg.GetComponent<RectTransform>();
		SaiyajinOverlay.instance.player2KiBarFillRect = SaiyajinOverlay.instance.player2KiBarFillImg.GetComponent<RectTransform>();
		if (GameController.instance.demoIsRunning == true)
		{
			displayMessage = true;
			// With a duration of 10000 seconds, the prompt keeps blinking for as long as demo mode
			// is likely to last.
			SaiyajinOverlay.instance.StartCoroutine(blinkText("Presse Any Key To Play", SaiyajinOverlay.instance.messageZone, 0.6f, 10000));
		}
	}

	/// <summary>
	/// Only 0 selects player 1, and any other value tints player 2's bar with the revive colour,
	/// which revived later resets to white.
	/// </summary>
	public void reviveCountDown(int player)
	{
		if (player == 0)
		{
			player1KiBarFillImg.GetComponent<Image>().color = new Color(0.22745098f, 0.972549f, 0.47843137f, 1);
		}
		else
		{
			player2KiBarFillImg.GetComponent<Image>().color = new Color(0.22745098f, 0.972549f, 0.47843137f, 1);
		}
	}

	public void revived(int player)
	{
		if (player == 0)
		{
			player1KiBarFillImg.GetComponent<Image>().color = new Color(1, 1, 1, 1);
		}
		else
		{
			player2KiBarFillImg.GetComponent<Image>().color = new Color(1, 1, 1, 1);
		}
	}

	public void ShowChallenge(string name)
	{
		challengeName = name;
	}

	public void StopShowChallenge()
	{
		challengeName = string.Empty;
	}

	IEnumerator blinkText(string textToFlash, Text messageZone, float interval, float duration)
	{
		StartCoroutine(messageCtr(duration));
		//keep looping the below code until messageCtr sets displayMessage to false
		float dt = 0;
		while (displayMessage == true)
		{
			// dt grows once per blink cycle, not once per frame, and Lerp clamps it at 1, so the
			// colour moves from red to yellow and then stays yellow.
			dt += Time.deltaTime * 6;
			messageZone.color = Color.Lerp(Color.red, Color.yellow, dt);
			messageZone.text = string.Empty;//setting the displayed text to an empty string
			// Checking the flag after each wait keeps the loop from writing the text back after
			// messageCtr has cleared it.
			if (displayMessage == false)
			{
				break;
			}
			yield return new WaitForSeconds(interval);//wait for the interval before running the rest of the method
			if (displayMessage == false)
			{
				break;
			}
			messageZone.text = textToFlash;//Display the textToFlash back on the messageZone
			yield return new WaitForSeconds(interval);//wait for the interval before running the rest of the method
		}
	}

	IEnumerator messageCtr(float messageDuration)
	{
		yield return new WaitForSeconds(messageDuration);//wait for the duration before running the rest of the method
		// Setting this flag to false ends the blinkText loop at its next check.
		displayMessage = false;
		messageZone.text = string.Empty;
	}
}
