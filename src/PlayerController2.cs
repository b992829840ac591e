/*
 * Moves one player across fixed lane objects on key presses, with a jump animation and sound on
 * each move key. The player can drop a pose that freezes its own input for a cooldown, and the
 * game stops once both players have crashed. Start stores the vector to the starting lane.
 * LateUpdate adds it to the current position, tests the sum against each lane to pick a target POS
 * and glides toward it with MoveTowards. OnTriggerEnter plays the crash animation, clears a static
 * flag and checks both flags.
 */
using UnityEngine;

public class PlayerController2 : MonoBehaviour {
    /// <summary>
    /// Start overwrites this with the Animator on this object, so a value set in the Inspector does
    /// not survive.
    /// </summary>
    public Animator anim;
    //variables qui sont liées aux scripts des pistes
    public GameObject piste1;
    public GameObject piste2;
    public GameObject piste3;
    public GameObject piste4;
    /// <summary>
    /// This lane is reachable only with piste5_b true, yet it is a valid drop lane either way.
    /// </summary>
    public GameObject piste5;

    public GameObject pose;   //dino leur "posera" un dinosaure

    /// <summary>
    /// Spawned at the crash point in OnTriggerEnter.
    /// </summary>
    public GameObject explosion;

    /// <summary>
    /// Units per second; the glide advances at most speed * Time.deltaTime per frame.
    /// </summary>
    public float speed;
    /// <summary>
    /// Seconds during which LateUpdate ignores this player's keys after a drop; the pose is
    /// destroyed once this time ends.
    /// </summary>
    public float temps_pose;
    /// <summary>
    /// When true, the sideways keys pass through piste5, which lies between piste3 and piste4 in
    /// the key order.
    /// </summary>
    public bool piste5_b;


    /// <summary>
    /// These flags are private and static, so they are shared by every PlayerController2 but
    /// separate from PlayerController's flags of the same name.
    /// </summary>
    private static bool player1Ingame;
    private static bool player2Ingame;

    /// <summary>
    /// Vector from the player to its starting lane. Position plus offset equals a lane's position
    /// exactly when the player stands on that lane.
    /// </summary>
    Vector3 offset;
    /// <summary>
    /// Always a lane position minus offset, starting at the spawn point itself.
    /// </summary>
    Vector3 POS;
    float temps;               //temps de l'apparition d'un objet
    /// <summary>
    /// The latest pose, removed when the cooldown ends or, after a crash, once the remaining
    /// cooldown has elapsed.
    /// </summary>
    GameObject poseObj;

    /// <summary>
    /// Played together with the jump animation.
    /// </summary>
    public AudioClip sauter;        //sons pour les joueurs au cas où
    public AudioClip obstacle;

    // Use this for initialization
    void Start()
    {
        // The Animator must be on this same object; the jump and crash calls use it.
        anim = GetComponent<Animator>();

        // Player2_Col starts from piste4, any other tag from piste3.
        if (gameObject.CompareTag("Player2_Col"))
        {
            offset = piste4.transform.position - transform.position;                                              //défini l'origine de la route
        }
        else
        {
            offset = piste3.transform.position - transform.position;
        }

        POS = transform.position;
        // Backdating the drop time makes the first LateUpdate pass the cooldown test, since
        // fixedTime >= temps_pose + fixedTime - temps_pose.
        temps = Time.fixedTime - temps_pose;

        player1Ingame = true;
        player2Ingame = true;
    }

    private void LateUpdate()
    {
        // Gates input on the cooldown, e.g. a drop at fixedTime 8 with temps_pose 1.5 blocks keys
        // until fixedTime 9.5.
        if (Time.fixedTime >= temps_pose + temps)
        {


            //Changement de position des joueurs
            if (gameObject.CompareTag("Player2_Col"))
            {
                // On the first frame after the cooldown, this removes the pose that started it.
                Destroy(poseObj);
                float step = speed * Time.deltaTime;


                // Lane map with piste5: Q and D step through piste3, piste5 and piste4 and between
                // piste1 and piste2. Z moves piste3 to piste1 and piste4 to piste2, and S reverses
                // those moves.
                if (piste5_b)
                {
                    // All tests use the position from before MoveTowards, so a key matches at most
                    // one rule per frame, e.g. D on piste3 targets piste5 without then taking
                    // piste5 to piste4.
                    if (Input.GetKeyDown(KeyCode.Q) && transform.position + offset == piste4.transform.position)
                    {
                        POS = piste5.transform.position - offset;
                    }
                    if (Input.GetKeyDown(KeyCode.D) && transform.position + offset == piste3.transform.position)
                    {
                        POS = piste5.transform.position - offset;
                    }
                    if (Input.GetKeyDown(KeyCode.Q) && transform.position + offset == piste5.transform.position)
                    {
                        POS = piste3.transform.position - offset;
                    }
                    if (Input.GetKeyDown(KeyCode.D) && transform.position + offset == piste5.transform.position)
                    {
                        POS = piste4.transform.position - offset;
                    }
                    if (Input.GetKeyDown(KeyCode.Q) && transform.position + offset == piste2.transform.position)
                    {
                        POS = piste1.transform.position - offset;
                    }
                    if (Input.GetKeyDown(KeyCode.D) && transform.position + offset == piste1.transform.position)
                    {
                        POS = piste2.transform.position - offset;
                    }
                    if (Input.GetKeyDown(KeyCode.Z) && transform.position + offset == piste3.transform.position)
                    {
                        POS = piste1.transform.position - offset;
                    }
                    if (Input.GetKeyDown(KeyCode.S) && transform.position + offset == piste1.transform.position)
                    {
                        POS = piste3.transform.position - offset;
                    }
                    if (Input.GetKeyDown(KeyCode.Z) && transform.position + offset == piste4.transform.position)
                    {
                        POS = piste2.transform.position - offset;
                    }
                    if (Input.GetKeyDown(KeyCode.S) && transform.position + offset == piste2.transform.position)
                    {
                        POS = piste4.transform.position - offset;
                    }

                }

                else
                {
                    // Without piste5, Q and D swap piste3 with piste4 and piste1 with piste2.
                    if (Input.GetKeyDown(KeyCode.Q) && transform.position + offset == piste4.transform.position)
                    {
                        POS = piste3.transform.position - offset;
                    }
                    if (Input.GetKeyDown(KeyCode.D) && transform.position + offset == piste3.transform.position)
                    {
                        POS = piste4.transform.position - offset;
                    }
                    if (Input.GetKeyDown(KeyCode.Q) && transform.position + offset == piste2.transform.position)
                    {
                        POS = piste1.transform.position - offset;
                    }
                    if (Input.GetKeyDown(KeyCode.D) && transform.position + offset == piste1.transform.position)
                    {
                        POS = piste2.transform.position - offset;
                    }
                    if (Input.GetKeyDown(KeyCode.Z) && transform.position + offset == piste3.transform.position)
                    {
                        POS = piste1.transform.position - offset;
                    }
                    if (Input.GetKeyDown(KeyCode.S) && transform.position + offset == piste1.transform.position)
                    {
                        POS = piste3.transform.position - offset;
                    }
                    if (Input.GetKeyDown(KeyCode.Z) && transform.position + offset == piste4.transform.position)
                    {
                        POS = piste2.transform.position - offset;
                    }
                    if (Input.GetKeyDown(KeyCode.S) && transform.position + offset == piste2.transform.position)
                    {
                        POS = piste4.transform.position - offset;
                    }
                }

                // Lands exactly on POS once within one step; until then no lane test matches, so
                // lane keys and drops wait for arrival.
                transform.position = Vector3.MoveTowards(transform.position, POS, step);

                // Fires on any of these keys even when no lane rule matched, e.g. S on piste4
                // without piste5 plays the jump without moving.
                if (Input.GetKeyDown(KeyCode.S) || Input.GetKeyDown(KeyCode.D) || Input.GetKeyDown(KeyCode.Z) || Input.GetKeyDown(KeyCode.Q))
                {
                    // Layer -1 plays the first state with this name, and normalized time 0
                    // restarts the jump even if it is already playing.
                    anim.Play("metarig|jump3", -1, 0f);
                    AudioSource.PlayClipAtPoint(sauter, transform.position);

                }


                //Création des dinosaures-pose

                if (Input.GetKeyDown(KeyCode.Space))
                {
                    // A pose is dropped only while the player stands on a lane.
                    if (transform.position + offset == piste1.transform.position || transform.position + offset == piste2.transform.position || transform.position + offset == piste3.transform.position || transform.position + offset == piste4.transform.position || transform.position + offset == piste5.transform.position)
                    {

                        poseObj = Instantiate(pose, transform.position, Quaternion.identity);
                        // Setting temps makes later frames skip this block until the cooldown
                        // ends, so the pose is not destroyed at once.
                        temps = Time.fixedTime;
                    }
                }


            }

            else
            {
                // This branch is the arrow-key player: the arrows replace Q, D, Z and S, and
                // Keypad0 replaces Space.
                Destroy(poseObj);
                float step = speed * Time.deltaTime;


                if (piste5_b)
                {
                    if (Input.GetKeyDown(KeyCode.LeftArrow) && transform.position + offset == piste4.transform.position)
                    {
                        POS = piste5.transform.position - offset;
                    }
                    if (Input.GetKeyDown(KeyCode.RightArrow) && transform.position + offset == piste3.transform.position)
                    {
                        POS = piste5.transform.position - offset;
                    }
                    if (Input.GetKeyDown(KeyCode.LeftArrow) && transform.position + offset == piste5.transform.position)
                    {
                        POS = piste3.transform.position - offset;
                    }
                    if (Input.GetKeyDown(KeyCode.RightArrow) && transform.position + offset == piste5.transform.position)
                    {
                        POS = piste4.transform.position - offset;
                    }
                    if (Input.GetKeyDown(KeyCode.LeftArrow) && transform.position + offset == piste2.transform.position)
                    {
                        POS = piste1.transform.position - offset;
                    }
                    if (Input.GetKeyDown(KeyCode.RightArrow) && transform.position + offset == piste1.transform.position)
                    {
                        POS = piste2.transform.position - offset;
                    }
                    if (Input.GetKeyDown(KeyCode.UpArrow) && transform.position + offset == piste3.transform.position)
                    {
                        POS = piste1.transform.position - offset;
                    }
                    if (Input.GetKeyDown(KeyCode.DownArrow) && transform.position + offset == piste1.transform.position)
                    {
                        POS = piste3.transform.position - offset;
                    }
                    if (Input.GetKeyDown(KeyCode.UpArrow) && transform.position + offset == piste4.transform.position)
                    {
                        POS = piste2.transform.position - offset;
                    }
                    if (Input.GetKeyDown(KeyCode.DownArrow) && transform.position + offset == piste2.transform.position)
                    {
                        POS = piste4.transform.position - offset;
                    }

                }

                else
                {
                    if (Input.GetKeyDown(KeyCode.LeftArrow) && transform.position + offset == piste4.transform.position)
                    {
                        POS = piste3.transform.position - offset;
                    }
                    if (Input.GetKeyDown(KeyCode.RightArrow) && transform.position + offset == piste3.transform.position)
                    {
                        POS = piste4.transform.position - offset;
                    }
                    if (Input.GetKeyDown(KeyCode.LeftArrow) && transform.position + offset == piste2.transform.position)
                    {
                        POS = piste1.transform.position - offset;
                    }
                    if (Input.GetKeyDown(KeyCode.RightArrow) && transform.position + offset == piste1.transform.position)
                    {
                        POS = piste2.transform.position - offset;
                    }
                    if (Input.GetKeyDown(KeyCode.UpArrow) && transform.position + offset == piste3.transform.position)
                    {
                        POS = piste1.transform.position - offset;
                    }
                    if (Input.GetKeyDown(KeyCode.DownArrow) && transform.position + offset == piste1.transform.position)
                    {
                        POS = piste3.transform.position - offset;
                    }
                    if (Input.GetKeyDown(KeyCode.UpArrow) && transform.position + offset == piste4.transform.position)
                    {
                        POS = piste2.transform.position - offset;
                    }
                    if (Input.GetKeyDown(KeyCode.DownArrow) && transform.position + offset == piste2.transform.position)
                    {
                        POS = piste4.transform.position - offset;
                    }
                }
                // Same glide as the letter-key player; arrow presses are ignored until the player
                // reaches POS.
                transform.position = Vector3.MoveTowards(transform.position, POS, step);

                // As with the letter keys, any arrow press plays the jump and sound, whether or
                // not the player changes lane.
                if (Input.GetKeyDown(KeyCode.LeftArrow) || Input.GetKeyDown(KeyCode.RightArrow) || Input.GetKeyDown(KeyCode.UpArrow) || Input.GetKeyDown(KeyCode.DownArrow))
                {
                    anim.Play("metarig|jump3", -1, 0f);
                    AudioSource.PlayClipAtPoint(sauter, transform.position);

                }


                // Keypad0 drops a pose and starts this player's cooldown.
                if (Input.GetKeyDown(KeyCode.Keypad0))
                {
                    if (transform.position + offset == piste1.transform.position || transform.position + offset == piste2.transform.position || transform.position + offset == piste3.transform.position || transform.position + offset == piste4.transform.position || transform.position + offset == piste5.transform.position)
                    {

                        poseObj = Instantiate(pose, transform.position, Quaternion.identity);
                        temps = Time.fixedTime;
                    }
                }

            }



        }
    }




    /// <summary>
    /// A crash is contact with an obstacle or the other player. Destroy(gameObject) is deferred to
    /// the end of the frame, so the lines after it still run and can read transform.position.
    /// </summary>
    private void OnTriggerEnter(Collider other)
    {
        if (gameObject.CompareTag("Player2_Col"))
        {

            if (other.gameObject.CompareTag("Obstacle_Col") || other.gameObject.CompareTag("Player1_Col"))
            {
                anim.Play("crash_mur", -1, 0f);
                AudioSource.PlayClipAtPoint(obstacle, transform.position);
                Destroy(gameObject);
                // The blocker goes when its cooldown ends, as LateUpdate would have done.
                Destroy(poseObj, temps_pose + temps - Time.fixedTime);
                // Only this player's flag is cleared; the check at the end of the method needs
                // both flags false to stop the game.
                player2Ingame = false;
                CameraController.TwoPlayers = false;

                Instantiate(explosion, transform.position, Quaternion.identity);                          //explosion image du joueur
            }
        }

        if (gameObject.CompareTag("Player1_Col"))
        {

            if (other.gameObject.CompareTag("Obstacle_Col") || other.gameObject.CompareTag("Player2_Col"))
            {
                anim.Play("crash_mur", -1, 0f);
                AudioSource.PlayClipAtPoint(obstacle, transform.position);
                Destroy(gameObject);
                // The delay is the cooldown still left, e.g. a drop at 4 s with temps_pose 2 and a
                // crash at 5 s destroys the pose after 1 s.
                Destroy(poseObj, temps_pose + temps - Time.fixedTime);
                player1Ingame = false;
                CameraController.TwoPlayers = false;

                Instantiate(explosion, transform.position, Quaternion.identity);                          //explosion image du joueur

            }
        }

        // Because the flags are static within this class, the second PlayerController2 to crash
        // stops the game.
        if (!(player1Ingame) && !(player2Ingame))
        {
            GameController.instance.gameIsRunning = false;
        }
    }

}
