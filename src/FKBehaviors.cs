/*
 * Drives a boss that picks moves by its distance to the object named "PlayerChar". Each frame
 * Update measures the signed horizontal gap, and whenever cooldown has run out, NextState writes a
 * random move number to the Animator's "State" integer. Turning toward the player is held off
 * while inAction is true. RunTo, the two jumps and the flag, cooldown and reset setters have no
 * callers in this class.
 */
using System.Collections.Generic;
using UnityEngine;

public class FKBehaviors : MonoBehaviour
{
    private float jumpVy = 15.56f;
    private float runV = 10f;
    private bool inAction;
    private bool phase2;
    private bool running;
    private GameObject player;
    /// <summary>
    /// Player x minus boss x: a positive value means the player is to the right.
    /// </summary>
    private float distanceToPlayer;
    private Rigidbody2D rb;
    private Animator anims;
    private float cooldown;
    void Start()
    {
        player = GameObject.Find("PlayerChar");
        rb = GetComponent<Rigidbody2D>();
        anims = GetComponent<Animator>();
    }

    // Update is called once per frame
    void Update()
    {
        phase2 = anims.GetBool("Phase2");
        FindDistance();
        // Cooldown is raised only by SetCooldown, so while it stays at or below 0 a new state is
        // chosen every frame.
        if (cooldown <= 0)
        {
            NextState();
        } else
        {
            cooldown -= Time.deltaTime;
        }
        
        if (running)
        {
            // Running stops once within 4 units, but the run velocity is still applied on that
            // frame.
            if (Mathf.Abs(distanceToPlayer) <= 4)
            {
                running = false;
                anims.SetBool("Running", false);
            }

            rb.velocity = new Vector2(runV, rb.velocity.y);
        }
        if (!inAction)
        {
            Turn();
        }
    }

    private void NextState()
    {
        List<int> states = new List<int>();
        // The three bands cover every distance, so the list is never empty. A distance of 8 or
        // more gives Run, from 2.5 up to 8 gives the jumps, and 2.5 or less gives attacks. Exactly
        // 2.5 gets both jumps and attacks, and a distance of -5 leaves {2, 6}.
        if (Mathf.Abs(distanceToPlayer) >= 8)
        {
            states.Add(1); //Run
        } 

        states = CheckJumps(states);
        states = CheckAttacks(states);

        // randomly select one of the states
        int randomIndex = Random.Range(0, states.Count);
        // Random.Range with ints excludes the upper bound, so every list index can come out and
        // none past the end.
        int randomState = states[randomIndex];

        anims.SetInteger("State", randomState);
        
    }


    private List<int> CheckAttacks(List<int> states)
    {
        if (Mathf.Abs(distanceToPlayer) <= 2.5)
        {
            states.Add(4); //SideSpell
            if (FacingPlayer())
            {
                states.Add(3); //Sword
                states.Add(7); //OverheadSword
                states.Add(10);//OverheadSpell
                // Phase-2 moves are added only when the player is close and the boss already faces
                // them.
                if (phase2)
                {
                    states.Add(5); //DDash
                    states.Add(8);//RisingThrust
                    states.Add(9);//Shockwave
                }
            }
            
        } 
        return states;
    }

    private bool FacingPlayer()
    {
        // Facing means distanceToPlayer and scale.x share a strict sign; a gap of exactly 0 counts
        // as not facing.
        if (distanceToPlayer > 0 && gameObject.transform.localScale.x > 0)
        {
            return true;
        }
        else if (distanceToPlayer < 0 && gameObject.transform.localScale.x < 0)
        {
            return true;
        } else
        {
            return false;
        }
    }
    private List<int> CheckJumps(List<int> states)
    {
        if (Mathf.Abs(distanceToPlayer) >= 2.5 && Mathf.Abs(distanceToPlayer) < 8)
        {
            states.Add(2); //MidJump
            states.Add(6); //AttackJump
        }
        return states;
    }

    void RunTo()
    {
        running = true;
        anims.SetBool("Running", running);
        Turn();
    }
    void JumpTo()
    {
        rb.velocity = new Vector2(0, 0);
        // Velocity is zeroed first so the jump ignores earlier motion. The horizontal impulse is
        // distance / 0.68, e.g. 5 units gives about 7.35.
        rb.AddForce(new Vector2(VelocityToPlayer(), jumpVy), ForceMode2D.Impulse);
    }
    void JumpAndAttack()
    {
        float adjust;
        // Facing right at a player on the right aims 1.3 units short: d = 5 gives 3.7 / 0.68,
        // about 5.44. Every other case adds 1.3, so d = -5 gives about -5.44, but d = 5 while
        // facing left gives 6.3 / 0.68, about 9.26. Unlike JumpTo, existing velocity is kept.
        if (distanceToPlayer > 0 && gameObject.transform.localScale.x > 0)
        {
            adjust = distanceToPlayer - 1.3f;
            rb.AddForce(new Vector2(adjust/0.68f, jumpVy), ForceMode2D.Impulse);
        }else
        {
            adjust = distanceToPlayer + 1.3f;
            rb.AddForce(new Vector2(adjust / 0.68f, jumpVy), ForceMode2D.Impulse);
        }
    } 

    void FindDistance()
    {
        distanceToPlayer = player.transform.position.x - gameObject.transform.position.x;
    }

    float VelocityToPlayer()
    {
        // Refreshes the distance so the jump uses positions at call time rather than those from
        // the last Update.
        FindDistance();
        return distanceToPlayer / 0.68f;
    }

    void Turn()
    {
        if (!inAction && !FacingPlayer())
        {
            // Flips x and fixes y and z at 3 and 1; runV is negated with it, so the run velocity
            // keeps pointing the way the boss faces.
            gameObject.transform.localScale = new Vector3(-gameObject.transform.localScale.x, 3f, 1f);
            runV = runV * -1;
        }
    }

    void InAction()
    {
        // The Animator flag and the field are set together so Turn and the Animator agree on
        // whether an action is running.
        anims.SetBool("InAction", true);
        inAction = true;
    }
    void OutAction()
    {
        anims.SetBool("InAction", false);
        inAction = false;
    }

    void Undeath()
    {
        anims.SetBool("Dead", false);
    }

    void SetCooldown(float time)
    {
        cooldown = time;
    }

    void ResetState()
    {
        anims.SetInteger("State", 0);
    }

    void ResetHit()
    {
        anims.SetBool("Hit", false);
    }
}
