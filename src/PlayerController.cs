/*
 * Moves one of two players between fixed lane objects on key presses, lets it drop a pose prefab
 * that freezes its own input for a cooldown, and ends the game once both players have crashed.
 * Start stores the vector from the player to its starting lane. LateUpdate adds that vector to the
 * current position, compares the result with each lane to choose a target POS, then glides toward
 * POS with MoveTowards. The Player2_Col tag selects letter keys and Space; any other tag selects
 * the arrow keys and Keypad0.
 */
using UnityEngine;

public class PlayerController : MonoBehaviour {

    //variables qui sont liées aux scripts des pistes
    public GameObject piste1;
    /// <summary>
    /// Lanes are told apart only by comparing their positions with transform.position + offset, so
    /// each lane needs a distinct position.
    /// </summary>
    public GameObject piste2;
    public GameObject piste3;
    public GameObject piste4;
    /// <summary>
    /// This lane is reachable only when piste5_b is true, but it always counts as a lane for
    /// dropping a pose.
    /// </summary>
    public GameObject piste5;

    /// <summary>
    /// Spawned at the player's position; it stays until the cooldown ends or the player crashes.
    /// </summary>
    public GameObject pose;   //dino leur "posera" un dinosaure

    public GameObject explosion;

    /// <summary>
    /// Units per second. Each LateUpdate moves the player at most speed * Time.deltaTime toward
    /// POS, e.g. a speed of 10 at 0.02 s per frame gives 0.2 units.
    /// </summary>
    public float speed;
    /// <summary>
    /// Cooldown in seconds after a drop. During it, LateUpdate skips movement, lane changes and
    /// further drops.
    /// </summary>
    public float temps_pose;
    /// <summary>
    /// Chooses between the two lane maps in LateUpdate: when true, the sideways keys pass through
    /// piste5 between piste3 and piste4.
    /// </summary>
    public bool piste5_b;



    /// <summary>
    /// Shared by every PlayerController. Each Start sets both to true, and OnTriggerEnter clears
    /// only the crashed player's flag.
    /// </summary>
    public static bool player1Ingame;
    public static bool player2Ingame;

    /// <summary>
    /// Vector from the player to its starting lane. Adding it to the current position gives the
    /// lane point the player occupies.
    /// </summary>
    Vector3 offset;
    /// <summary>
    /// Target of the glide. Every assignment is a lane position minus offset, so reaching it puts
    /// the player exactly on that lane.
    /// </summary>
    Vector3 POS;
    /// <summary>
    /// Holds Time.fixedTime of the last drop; the cooldown lasts while fixedTime is below temps +
    /// temps_pose.
    /// </summary>
    float temps;               //temps de l'apparition d'un objet
    /// <summary>
    /// The latest pose. LateUpdate destroys it when the cooldown ends, and OnTriggerEnter destroys
    /// it after the time still left.
    /// </summary>
    GameObject poseObj;            

    public AudioClip sauter;        //sons pour les joueurs au cas où
    public AudioClip obstacle;

    // Use this for initialization
    void Start () {

        // Player2_Col starts from piste4 and any other tag from piste3, so each spawn point maps
        // onto its own starting lane.
        if (gameObject.CompareTag("Player2_Col"))
        {
            offset = piste4.transform.position - transform.position;                                              //défini l'origine de la route
        }
        else 
        {
            offset = piste3.transform.position - transform.position;
        }
        
        POS = transform.position;
        // Backdating by temps_pose means the cooldown is already over, so the first LateUpdate
        // accepts input: fixedTime >= temps_pose + (fixedTime - temps_pose).
        temps = Time.fixedTime - temps_pose;

        player1Ingame = true;
        player2Ingame = true;
    }
	
    private void LateUpdate()
    {
        // Gates all input on the cooldown, e.g. temps_pose 2 and a drop at fixedTime 5 freezes
        // this player until fixedTime 7.
        if (Time.fixedTime >= temps_pose + temps)
        {
            

            //Changement de position des joueurs
            if (gameObject.CompareTag("Player2_Col"))
            {
                // This runs on the first frame after the cooldown, so the pose vanishes exactly
                // when the player can move again.
                Destroy(poseObj);
                float step = speed * Time.deltaTime;


                // With piste5, Q and D step sideways through piste3, piste5 and piste4, and
                // between piste1 and piste2. Z moves piste3 to piste1 and piste4 to piste2, and S
                // does the reverse.
                if (piste5_b)
                {
                    // Every test reads transform.position, which only changes at MoveTowards
                    // below, so one press cannot chain. For example, Q on piste4 targets piste5,
                    // but the Q-on-piste5 test still sees piste4.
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
                    // Without piste5, Q and D swap piste3 with piste4 and piste1 with piste2
                    // directly; Z and S behave as in the other map.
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

                // MoveTowards lands exactly on POS once within one step, which lets the lane
                // equality tests match again. Mid-glide no lane matches, so keys are ignored until
                // arrival.
                transform.position = Vector3.MoveTowards(transform.position, POS, step);



                //Création des dinosaures-pose

                if (Input.GetKeyDown(KeyCode.Space))
                {
                    // A drop is allowed only while the player stands on a lane, not mid-glide.
                    if (transform.position + offset == piste1.transform.position || transform.position + offset == piste2.transform.position || transform.position + offset == piste3.transform.position || transform.position + offset == piste4.transform.position || transform.position + offset == piste5.transform.position)
                    {

                        poseObj = Instantiate(pose, transform.position, Quaternion.identity);
                        // Restarting the cooldown makes the following frames skip this block, so
                        // the Destroy at its top cannot remove the new pose early.
                        temps = Time.fixedTime;
                    }
                }


            }
            
            else
            {
                // This branch is the arrow-key player: LeftArrow and RightArrow act like Q and D,
                // UpArrow and DownArrow like Z and S, and Keypad0 like Space.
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
                transform.position = Vector3.MoveTowards(transform.position, POS, step);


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
    /// A player crashes on touching an obstacle or the other player. If both players receive the
    /// contact, both are removed and the game stops. Destroy(gameObject) takes effect at the end of
    /// the frame, so the rest of the handler still runs.
    /// </summary>
    private void OnTriggerEnter(Collider other)
    {
        if (gameObject.CompareTag("Player2_Col"))
        {

            if (other.gameObject.CompareTag("Obstacle_Col") || other.gameObject.CompareTag("Player1_Col"))
            {
                AudioSource.PlayClipAtPoint(obstacle, transform.position);
                Destroy(gameObject);
                // The blocker goes when its cooldown ends, as LateUpdate would have done.
                Destroy(poseObj, temps_pose + temps - Time.fixedTime);
                // This flag feeds the game-over test at the end of this method.
                player2Ingame = false;
                CameraController.TwoPlayers = false;

                GameObject fx3 = Instantiate(explosion, transform.position, Quaternion.identity);                          //explosion image du joueur
                Destroy(fx3, 2);
            }
        }

        if (gameObject.CompareTag("Player1_Col"))
        {

            if (other.gameObject.CompareTag("Obstacle_Col") || other.gameObject.CompareTag("Player2_Col"))
            {
                AudioSource.PlayClipAtPoint(obstacle, transform.position);
                Destroy(gameObject);
                // Uses the same remaining-cooldown delay as above, e.g. a pose dropped at 10 s
                // with temps_pose 3 and a crash at 11.5 s gives 1.5 s.
                Destroy(poseObj, temps_pose + temps - Time.fixedTime);
                player1Ingame = false;
                CameraController.TwoPlayers = false;

                GameObject fx3 = Instantiate(explosion, transform.position, Quaternion.identity);                          //explosion image du joueur
                Destroy(fx3, 2);
            }
        }

        // This test runs on every trigger contact, not only on crashes. Because the flags are
        // static, the second player to crash is the one that stops the game.
        if (!(player1Ingame) && !(player2Ingame))
        {
            GameController.instance.gameIsRunning = false;
        }
    }

}
