/*
 * Drives the camera each LateUpdate in one of four modes, tried in priority order. After the game
 * stops, it drifts along z and widens the field of view. While forceShake is set, it rocks. In
 * two-player mode, it follows the midpoint of both players. Otherwise it backs toward a fixed
 * point and shakes for dureeshake seconds. The static shakeCamera and cameraShakeEnds let other
 * code toggle shaking without holding a reference, and every position is an offset from the one
 * captured in Start.
 */
using UnityEngine;

public class CameraController : MonoBehaviour
{
    public GameObject player1;
    public GameObject player2;
    public Camera camera;
    public float smooth;
    public float distance;
    public float speed;
    public float recul;
    public float shake;
    public float timeshake;
    public static float dureeshake;
    public float fov;
    public static bool TwoPlayers;
    public static bool forceShake;
    private static float forceShakeInterval;
    private static float forceShakeStronge;
    //player data
    private Vector3 initPOS;

    private Vector3 playerPOS;
    private float duree;
    private float x;
    private float y;
    private float z;

    /// <summary>
    /// Strength 0 makes every Rotate call a zero rotation. Setting the flag still skips the follow
    /// branch, so the camera holds still until cameraShakeEnds.
    /// </summary>
    public static void shakeCamera()
    {
        forceShakeInterval = 0.01f;
        forceShakeStronge = 0;
        forceShake = true;
    }

    public static void shakeCamera(float shakeInterval, float shakeStronge)
    {
        forceShakeInterval = shakeInterval;
        forceShakeStronge = shakeStronge;
        forceShake = true;
    }

    public static void cameraShakeEnds()
    {
        forceShake = false;
    }

    // Use this for initialization
    private void Start()
    {
        initPOS = transform.position;
        playerPOS.x = transform.position.x + distance;
        x = transform.position.x;
        TwoPlayers = true;
        forceShake = false;
    }

    /// <summary>
    /// LateUpdate runs after every Update, so the players have already moved this frame when the
    /// camera follows them.
    /// </summary>
    private void LateUpdate()
    {
        if (!GameController.instance.gameIsRunning)
        {
            transform.position += new Vector3(0, 0, shake);
            camera.fieldOfView += fov * Time.deltaTime * 3.5f;
        }
        else if (forceShake)
        {
            // Rotation happens only during the first forceShakeInterval seconds of each real
            // second, and its direction flips every half interval. Example: with interval 0.2, it
            // turns one way from 0.0 to 0.1 and back from 0.1 to 0.2. Real time keeps this running
            // even when the time scale is zero.
            if ((Time.realtimeSinceStartup % 1f) < forceShakeInterval)
            {
                if ((Time.realtimeSinceStartup % forceShakeInterval) < forceShakeInterval / 2)
                {
                    transform.Rotate(new Vector3(2 * forceShakeStronge, forceShakeStronge, 15 * forceShakeStronge));
                }
                else
                {
                    transform.Rotate(new Vector3(-2 * forceShakeStronge, -forceShakeStronge, -15 * forceShakeStronge));
                }
            }
        }
        else if (TwoPlayers)
        {
            playerPOS.y = (player1.transform.position.y + player2.transform.position.y) / 2;
            playerPOS.z = (player1.transform.position.z + player2.transform.position.z) / 2;
            // The camera moves opposite to the players' midpoint, scaled by smooth, while x stays
            // at its Start value.
            z = initPOS.z - (playerPOS.z) * smooth;
            y = initPOS.y - (playerPOS.y) * smooth;
            transform.position = new Vector3(x, y, z);
            transform.LookAt(playerPOS + new Vector3(0, 3, 0));
            // This records the last frame of two-player follow, so the shake in the other branch
            // lasts dureeshake seconds after TwoPlayers turns false.
            duree = Time.fixedTime;
        }
        else
        {
            float step = speed * Time.deltaTime;
            transform.position = Vector3.MoveTowards(transform.position, initPOS - new Vector3(recul, 0, 0), step);
            if (Time.fixedTime - duree < dureeshake)
            {
                // The z offset alternates each half timeshake. Example: with timeshake 0.4, the
                // camera goes forward for 0.2 s and back for 0.2 s, and the field of view narrows
                // in both halves.
                if ((Time.fixedTime % timeshake) < (timeshake * 0.5))
                {
                    transform.position += new Vector3(0, 0, shake);
                    camera.fieldOfView -= fov * Time.deltaTime;
                }
                else
                {
                    transform.position -= new Vector3(0, 0, shake);
                    camera.fieldOfView -= fov * Time.deltaTime;
                }
            }
        }
    }
}
