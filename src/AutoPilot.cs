/*
 * Replays the lane path produced by the map generator. GenerateurModel pushes both players' lanes
 * for each row into two static queues through backdoor, and forceDequence later pops one entry per
 * player, compares it with the lane it last recorded and broadcasts a one-step turn to that
 * player's object. Lanes form a ring of six, so lane 5 and lane 0 are neighbours.
 * GameController.Awake clears the queues, and both must hold an entry whenever forceDequence runs,
 * since Queue.Dequeue throws when empty.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class AutoPilot : MonoBehaviour
{
    public static bool autoPilotEnabled;
    /// <summary>
    /// Entries are boxed ints and are cast back to int on dequeue.
    /// </summary>
    public static Queue autoPilotBufferP1 = new Queue();
    public static Queue autoPilotBufferP2 = new Queue();
    public GameObject player;
    public GameObject player2;
    private const int nbPiste = 6;
    private bool autoPilotSystemEngaged;
    private bool autoPilotSystemEngaged2;
    private int nextPosition;
    private int currentPosition;
    private int nextPosition2;
    private int currentPosition2;

    // Use this for initialization
    private void Start()
    {
        autoPilotEnabled = true;
        // These starting lanes, 4 and 3, match the initial lanes in GenerateurModel's player
        // array, so the first queued entries compare against the right positions.
        currentPosition = 4; //using offset
        currentPosition2 = 3;
    }

    /// <summary>
    /// Both lanes are enqueued together so the two queues always stay the same length; equal lanes
    /// are only logged, and the entry is still queued.
    /// </summary>
    public static void backdoor(int p1, int p2)
    {
        if (p1 == p2)
        {
            Debug.LogError("p1==p2");
        }
        autoPilotEnabled = true;
        if (autoPilotEnabled)
        {
            autoPilotBufferP1.Enqueue(p1);
            autoPilotBufferP2.Enqueue(p2);
        }
    }

    public void forceDequence()
    {
        autoPilotSystemEngaged = true;
        autoPilotSystemEngaged2 = true;
        if (autoPilotSystemEngaged)
        {
            nextPosition = (int)autoPilotBufferP1.Dequeue();
            if (nextPosition == currentPosition)
            {
            }
            //Right
            else if (nextPosition == (currentPosition + 1 + nbPiste) % nbPiste)
            {
                // DontRequireReceiver means no error is raised when no component on the object
                // handles autopilotHandler.
                player.BroadcastMessage("autopilotHandler", 1, SendMessageOptions.DontRequireReceiver);
            }
            //Left
            else if (nextPosition == (currentPosition - 1 + nbPiste) % nbPiste)
            {
                player.BroadcastMessage("autopilotHandler", -1, SendMessageOptions.DontRequireReceiver);
            }
            else
            {
                // A jump of two or more lanes lands here. The position below is still overwritten,
                // so the next comparison starts from the new lane.
                Debug.LogError("WTF");
            }
            currentPosition = nextPosition;
        }
        if (autoPilotSystemEngaged2)
        {
            nextPosition2 = (int)autoPilotBufferP2.Dequeue();
            if (nextPosition2 == currentPosition2)
            {
            }
            //Right2
            else if (nextPosition2 == (currentPosition2 + 1 + nbPiste) % nbPiste)
            {
                player2.BroadcastMessage("autopilotHandler", 1, SendMessageOptions.DontRequireReceiver);
            }
            //Left2
            else if (nextPosition2 == (currentPosition2 - 1 + nbPiste) % nbPiste)
            {
                player2.BroadcastMessage("autopilotHandler", -1, SendMessageOptions.DontRequireReceiver);
            }
            else
            {
                Debug.LogError("WTF2");
            }
            currentPosition2 = nextPosition2;
        }
    }
}
