/*
 * A player variant whose weapon runs on Ki, a gauge that starts at 50 with a maximum of 100.
 * Arming costs 20, being armed drains 10 per second, and being unarmed refills 5 per second; at 0
 * the weapon turns off. Its own LateUpdate replaces the base key handling and is skipped during
 * the demo. reborn refills Ki in steps, then revives the player armed, after which Ki drains by
 * about one unit per frame.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SaiyajinController : PlayerController6Pistes
{
    [HideInInspector]
    public float Ki { get; private set; }
    private const int minimalKiRequiredToActivate = 20;
    private const int maxKi = 100;
    private const int kiReducedOnImpact = 30;
    Animator anim;
    public SaiyajinController otherPlayer;

    protected override void Start()
    {
        base.Start();
        Ki = maxKi/2;
        weaponDuration = 10f;
        weaponCooldownTime = 2f;
        anim = GetComponent<Animator>();

    }

    protected override void Update()
    {
        base.Update();
        // Ki is the only thing that disarms the player: 50 Ki minus 20 to arm leaves 30, which
        // gives about 3 seconds of weapon.
        if (weaponArmed && Ki>0)
        {
            Ki -= Time.deltaTime * minimalKiRequiredToActivate/2;
        } else if(Ki < maxKi)
        {
            Ki += Time.deltaTime * minimalKiRequiredToActivate/4;
        }
        if (Ki <= 0)
        {
            // This runs every frame while Ki is 0 or below, which keeps the weapon off.
            // summonWeapon charges Ki only when the weapon goes from unarmed to armed.
            summonWeapon(false);
        }
        
    }

    protected override void summonWeapon(bool active)
    {
        if (active && !weaponArmed)
        {
            Ki -= minimalKiRequiredToActivate;
        }
        base.summonWeapon(active);

        
    }

    protected override void OnTriggerEnter(Collider other)
    {
        if (!other.CompareTag("Pickups"))
        {
            if (weaponArmed)
            {

                if (other.CompareTag("Player1_Col"))
                {

                    // If the other player is unarmed, it dies by betrayal with this player as the
                    // killer. If both are armed, ROT is flipped and count is set to the part of
                    // the jump already turned, so this player rotates back to where the jump
                    // started.
                    if (!otherPlayer.weaponArmed)
                    {
                        betrayal(1);
                    }
                    else
                    {
                        ROT = -ROT;
                        count = 60 - count;
                    }
                } else if (other.CompareTag("Player2_Col"))
                {
                    if (!otherPlayer.weaponArmed)
                    {
                        betrayal(0);
                    }
                    else
                    {
                        ROT = -ROT;
                        count = 60 - count;
                    }
                }
                // Any contact while armed, obstacles included, costs 30 Ki with a floor of 0, so
                // 45 becomes 15 and 20 becomes 0.
                Ki = Ki >= kiReducedOnImpact ? Ki - kiReducedOnImpact : 0;



            }
            else
            {
                // While unarmed, any contact other than a pickup kills this player. The second
                // argument is true unless the contact was an obstacle, and Ki empties.
                if (this.CompareTag("Player1_Col"))
                {
                    GameController.instance.playerDies(0, !other.CompareTag("Obstacle_Col"));
                }
                if (this.CompareTag("Player2_Col"))
                {
                    GameController.instance.playerDies(1, !other.CompareTag("Obstacle_Col"));
                }
                Ki = 0;

            }

            GameObject explosionClone = Instantiate(explosion, transform.position, Quaternion.identity);
            AudioSource.PlayClipAtPoint(collisionPlayerSFX, transform.position);
            Destroy(explosionClone, 2f);
            Cameracontroller6piste.shake = true;
        }
    }

    protected override void jmpClkwise()
    {
        base.jmpClkwise();
    }

    protected override void jmpCtrClkwise()
    {
        base.jmpCtrClkwise();
    }

    void jmpAnimation()
    {
        anim.SetBool("jumping", true);
        StartCoroutine(jumpEnd());
    }

    IEnumerator jumpEnd()
    {
        // The flag is cleared after 70% of the length of the layer-0 state at that moment, so a
        // 1-second state gives 0.7 seconds.
        yield return new WaitForSeconds(anim.GetCurrentAnimatorStateInfo(0).length * 0.7f);
        anim.SetBool("jumping", false);
    }

    public void reborn()
    {
        StartCoroutine(accumlateKiForReborn());
    }

    IEnumerator accumlateKiForReborn()
    {
        int selfId = this.gameObject.CompareTag("Player1_Col") ? 0 : 1;
        SaiyajinOverlay.instance.reviveCountDown(selfId);
        // Ki rises by 10 every 0.2 seconds, capped at 100, so from 0 the revival waits 10 steps,
        // about 2 seconds.
        while (Ki < maxKi)
        {
            Ki += minimalKiRequiredToActivate/2;
            Ki = Ki > maxKi ? maxKi : Ki;
            yield return new WaitForSeconds(0.2f);
        }
        // Revival goes ahead only if the game is still running after the wait. It arms the weapon,
        // which costs 20 Ki if the player was unarmed, and turns the mesh and collider back on.
        if (GameController.instance.gameIsRunning)
        {
            SaiyajinOverlay.instance.revived(selfId);
            GameController.instance.revivePlayer(selfId);
            summonWeapon(true);
            this.GetComponentInChildren<SkinnedMeshRenderer>().enabled = true;
            this.GetComponent<BoxCollider>().enabled = true;
            StartCoroutine(reviveBuffCountdown());
        }
    }

    IEnumerator reviveBuffCountdown()
    {
        while (Ki > 0)
        {
            Ki -= 1f;
            Ki = Ki < 0 ? 0 : Ki;
            yield return new WaitForSeconds(Time.deltaTime);
        }
    }


    protected override void LateUpdate()
    {
        // Demo mode and a stopped game take no input. The arm keys work only above 20 Ki and never
        // disarm the weapon.
        if (GameController.instance.demoIsRunning || !GameController.instance.gameIsRunning)
        {
            return;
        }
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
                    if (Ki > minimalKiRequiredToActivate)
                    {
                        summonWeapon(true);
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
                    if (Ki > minimalKiRequiredToActivate)
                    {
                        summonWeapon(true);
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
