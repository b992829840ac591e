/*
 * Handles reviving a dead partner. GameController calls youCanSaveHimMessage when one player dies
 * without being murdered; it stores the body, arms the revival and blinks a price offer for four
 * seconds. ressurection then charges the savior and reactivates the body through its
 * SaiyajinController. The offer stays armed after the message fades, until a revival succeeds.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class MonsterReborn : MonoBehaviour
{
    public static MonsterReborn instance;

    private Renderer playerRenderer;
    public Vector3 playerDeathLocation;
    public float reviveDelay = 3f;

    private Vector3 oldPlayerColliderSize;
    private Text messageZone;
    private bool someoneCanBeRevived;
    private bool displayMessage;
    private GameObject diedPlayerBody;
    public GUIStyle reviveIndicatorStyle = new GUIStyle();

    /// <summary>
    /// The singleton is assigned in the constructor, before any Awake or Start runs.
    /// </summary>
    public MonsterReborn()
    {
        if (instance != null)
        {
            Debug.LogError("MonsterReborn has already been instantiated");
        }
        instance = this;
    }

    // Use this for initialization
    private void Start()
    {
        // The scene needs an object named MessageZone that carries a Text component.
        GameObject messageZoneTmp = GameObject.Find("MessageZone");
        messageZone = messageZoneTmp.GetComponent<Text>();
        messageZone.text = string.Empty;
    }

    //appelé par GameController
    public void youCanSaveHimMessage(int recipient, GameObject diedPlayerObject)
    {
        if (!GameController.instance.demoIsRunning) {
            someoneCanBeRevived = true;
            diedPlayerBody = diedPlayerObject;
            int presaveScore = Score.instance.publicScores[recipient];
            string msg = string.Empty;
            // Example: a score of 30000 gives an offer of 15000, while 15000 gives the flat 10000.
            // This matches the charge in ressurection.
            if (presaveScore > 20000) {
                msg = "Spend " + (presaveScore / 2).ToString() + " pts to revive your pal?";
            } else {
                msg = "Spend 10000 pts to revive your pal?";
            }
            displayMessage = true;
            StartCoroutine(blinkText(msg, messageZone, 0.4f, 4.0f));
        }
    }

    private IEnumerator blinkText(string textToFlash, Text messageZone, float interval, float duration)
    {
        // The timer clears displayMessage after duration, which ends the blink loop at its next
        // check.
        StartCoroutine(messageCtr(duration));
        float dt = 0;
        while (displayMessage)
        {
            // dt grows by 6 per second and Lerp clamps at 1, so the colour turns from red to
            // yellow within about a sixth of a second and then stays yellow.
            dt += Time.deltaTime * 6;
            messageZone.color = Color.Lerp(Color.red, Color.yellow, dt);
            messageZone.text = string.Empty;
            if (!displayMessage)
                break;
            yield return new WaitForSeconds(interval);
            // Checking after each wait stops the text from reappearing once the timer or a revival
            // has ended the message.
            if (!displayMessage)
                break;
            messageZone.text = textToFlash;
            yield return new WaitForSeconds(interval);
        }
        messageZone.text = string.Empty;
    }

    private IEnumerator messageCtr(float messageDuration)
    {
        yield return new WaitForSeconds(messageDuration);
        displayMessage = false;
        messageZone.text = string.Empty;
    }

    public void ressurection(int savior, int diedPlayer)
    {
        // The savior needs strictly more than 10000 points; exactly 10000 is not enough. Example:
        // 10001 pays 10000 and keeps 1.
        if (someoneCanBeRevived && Score.instance.publicScores[savior] > 10000)
        {
            someoneCanBeRevived = false;
            displayMessage = false;
            if (Score.instance.publicScores[savior] > 20000) {
                Score.instance.loseScore(savior, Score.instance.publicScores[savior] / 2, true);
            } else {
                Score.instance.loseScore(savior, 10000, true);
            }
            diedPlayerBody.SetActive(true);
            // The body is reactivated with its collider and mesh disabled, and its weapon is shown
            // before reborn is called.
            diedPlayerBody.GetComponent<BoxCollider>().enabled = false;
            diedPlayerBody.GetComponentInChildren<SkinnedMeshRenderer>().enabled = false;
            diedPlayerBody.GetComponent<SaiyajinController>().playerWeapon.SetActive(true);
            diedPlayerBody.GetComponent<SaiyajinController>().reborn();
        }
    }
}
