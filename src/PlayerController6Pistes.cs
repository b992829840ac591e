/*
 * A player on a ring of lanes. Each jump orbits the player around the world origin, driven either
 * by keys in LateUpdate or by autopilotHandler. A key press turns the weapon on, and a coroutine
 * turns it off again after weaponDuration. The weapon can't be turned on again until
 * currentCooldown, which is reset to zero on arming and counted up in Update, reaches
 * weaponCooldownTime. Trigger contacts decide deaths: an obstacle kills this player. In a
 * player-on-player hit, an armed player kills the other player as a betrayal, and an unarmed one
 * dies itself.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PlayerController6Pistes : MonoBehaviour
{
    public GameObject explosion;
    public GameObject playerWeapon;
    protected bool weaponArmed;
    bool playerWeaponInCD = false;
    protected int rotSpeed;

    public AudioClip sauter;
    public AudioClip collisionPlayerSFX;
    public float weaponCooldownTime = 10f;
    public float currentCooldown = 10f;
    public float weaponDuration = 2f;

    /// <summary>
    /// ROT is the turning direction (1, -1 or 0), and count holds the degrees of the current jump
    /// still left to turn. A new key press is read only once count has reached 0.
    /// </summary>
    protected float ROT;
    protected int count;




    // Start is called before the first frame update
    protected virtual void Start()
    {
        rotSpeed = GameController.instance.playerRotationSpeed;
        ROT = 0;
        count = 0;
        weaponArmed = false;
        playerWeaponInCD = false;
    }

    protected virtual void LateUpdate()
    {
        //player1: 1 qwerty; player2: 2 fleche


        if (GameController.instance.gameIsRunning)
        {
            // Keys are read only when no jump is under way. Count can pass below 0 when rotSpeed
            // does not divide 60, so it is clamped back to 0 here.
            if (count <= 0)
            {
                count = 0;
                ROT = 0;
                if (this.gameObject.CompareTag("Player1_Col"))
                {
                    if (Input.GetKeyDown(KeyCode.A) || Input.GetKeyDown(KeyCode.Q))
                    {
                        jmpClkwise();
                    }
                    else if (Input.GetKeyDown(KeyCode.D))
                    {
                        jmpCtrClkwise();
                    }
                    if (Input.GetKeyDown(KeyCode.Space))
                    {
                        if (!playerWeaponInCD)
                        {
                            // The press toggles the weapon on, and the coroutine toggles it back
                            // after weaponDuration, so one press arms it for that long.
                            summonWeapon(!weaponArmed);
                            WeaponCooldown();
                        }
                    }
                    if (Input.GetKeyDown(KeyCode.N))
                    {
                        MonsterReborn.instance.ressurection(0, 1);
                    }
                }
                else if (this.gameObject.CompareTag("Player2_Col"))
                {
                    if (Input.GetKeyDown(KeyCode.LeftArrow))
                    {
                        jmpClkwise();
                    }
                    else if (Input.GetKeyDown(KeyCode.RightArrow))
                    {
                        jmpCtrClkwise();
                    }
                    if (Input.GetKeyDown(KeyCode.Keypad0) || Input.GetKeyDown(KeyCode.Return))
                    {
                        if (!playerWeaponInCD)
                        {
                            summonWeapon(!weaponArmed);
                            WeaponCooldown();
                        }
                    }
                    if (Input.GetKeyDown(KeyCode.KeypadPeriod) || Input.GetKeyDown(KeyCode.M))
                    {
                        MonsterReborn.instance.ressurection(1, 0);
                    }
                }

            }
        }
    }

    protected virtual void Update()
    {
        if (count > 0)
        {
            // Each frame turns rotSpeed degrees about the world origin, so a 60-degree jump with
            // rotSpeed 5 takes 12 frames.
            transform.RotateAround(Vector3.zero, Vector3.left, ROT * rotSpeed);
            count -= rotSpeed;
        }
        // playerWeaponInCD is worked out from currentCooldown every frame, and the gate in
        // LateUpdate reads it.
        if( currentCooldown < weaponCooldownTime)
        {
            currentCooldown += Time.deltaTime;
            playerWeaponInCD = true;
        }

        if( currentCooldown >= weaponCooldownTime)
        {
            playerWeaponInCD = false;
        }
    }

    void WeaponCooldown()
    {
        StartCoroutine(WeaponDuration());
    }

    IEnumerator WeaponDuration()
    {
        yield return new WaitForSeconds(weaponDuration);
        summonWeapon(!weaponArmed);
    }

    protected virtual void summonWeapon(bool active)
    {
        weaponArmed = active;
        playerWeapon.SetActive(active);

        if (active)
        {
            // The cooldown restarts only if it had fully run out, so arming during a cooldown does
            // not reset it.
            if (currentCooldown >= weaponCooldownTime)
            {
                currentCooldown = 0.0f;
            }
        }
    }

    protected virtual void OnTriggerEnter(Collider other)
    {

        // An obstacle hit kills this player whether or not the weapon is armed.
        if (other.CompareTag("Obstacle_Col"))
        {
            if (this.CompareTag("Player1_Col"))
            {
                GameController.instance.playerDies(0, false);
            }
            if (this.CompareTag("Player2_Col"))
            {
                GameController.instance.playerDies(1, false);
            }
        }


        if (GameController.instance.gameIsRunning)
        {
            // Each player gets its own trigger call for the same contact, so each side decides the
            // outcome from its own weaponArmed.
            if (weaponArmed)
            {
                if (other.CompareTag("Player2_Col") || other.CompareTag("Player1_Col"))
                {
                    AudioSource.PlayClipAtPoint(collisionPlayerSFX, transform.position);
                    GameObject clone = Instantiate(explosion, transform.position, Quaternion.identity);
                    Destroy(clone, 2f);
                    print("cas 2");
                    if (this.CompareTag("Player1_Col"))
                    {
                        betrayal(0);
                    }
                    if (this.CompareTag("Player2_Col"))
                    {
                        betrayal(1);
                    }
                    
                }

            }
            else
            {
                if (other.CompareTag("Player2_Col") || other.CompareTag("Player1_Col"))
                {
                    AudioSource.PlayClipAtPoint(collisionPlayerSFX, transform.position);
                    GameObject clone = Instantiate(explosion, transform.position, Quaternion.identity);
                    Destroy(clone, 2f);
                    print("cas 3");
                    if (this.CompareTag("Player1_Col"))
                    {
                        GameController.instance.playerDies(0, false);

                    }
                    if (this.CompareTag("Player2_Col"))
                    {
                        GameController.instance.playerDies(1, false);
                    }

                }

            }

        }

    }

    protected void betrayal(int killer)
    {
        // Maps 0 to 1 and 1 to 0, so killer 0 gives |0 - 1| = 1.
        int otherPlayer = Mathf.Abs(killer-1);
        Score.instance.betrayal(killer, otherPlayer);
        GameController.instance.playerDies(otherPlayer, true);

    }

    void adaptiveCollider()
    {
        // The collider's x size grows with speed relative to 50, so speed 100 doubles it. The
        // scale applies to the current size, so repeated calls compound.
        float fac = DifficultyControl.instance.objectMovingSpeed / 50f;
        Vector3 size = this.gameObject.GetComponent<BoxCollider>().size;
        size.x *= fac;

        this.gameObject.GetComponent<BoxCollider>().size = size;
        
    }

    protected virtual void jmpClkwise()
    {
        ROT = 1.0f;
        // Sets a 60-degree jump for Update to play out; ROT 1 turns in the positive direction
        // about Vector3.left.
        count = 60;
        AudioSource.PlayClipAtPoint(sauter, transform.position);
    }

    protected virtual void jmpCtrClkwise()
    {
        ROT = -1.0f;
        count = 60;
        AudioSource.PlayClipAtPoint(sauter, transform.position);
    }

    public void autopilotHandler(int dir)
    {
        // Any dir other than 1 gives a counter-clockwise jump.
        if (dir == 1)
        {
            jmpClkwise();
        }
        else
        {
            jmpCtrClkwise();
        }
    }
}
