/*
 * Controls the player character: each frame while alive it checks the ground, handles jumping,
 * horizontal movement, buffered actions and the world switch, and feeds vertical speed and dash
 * cooldown to the Animator. Dashing, attacking, healing and hurt recovery are split into start and
 * end methods, and only the end methods restore gravity, speed, hitboxes or layer, so each start
 * needs its end. Triggers on layer 9 cost one hp and knock the player back; at 0 hp the
 * GameManager on GM loads scene 1.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;


public class PlayerInput : MonoBehaviour
{
    int maxHP = 6;
    public int potions = 3;
    public GameObject gameAudio;
    public float moveSpeed = 10f;
    /// <summary>
    /// Copy of the starting moveSpeed, used by HealEnd to restore it after Heal sets it to 0.
    /// </summary>
    float runSpeed;
    public float jumpSpeed = 8f;
    public float dashSpeed = 0.1f;
    public GameObject GM;
    public int hp;

    private Animator playerAnims;
    private Rigidbody2D rb;
    public BoxCollider2D[] attacks;
    float dashCool;

    /// <summary>
    /// Holds 1, 2 or 3 for the last buffered action and 0 for none; a value stays until
    /// ResetBuffer.
    /// </summary>
    public int buffer;

    private bool death;
    private bool onGround;


    private bool hurt;
    
    bool dashing;
    bool healing;

    
    // Start is called before the first frame update
    void Start()
    {
        playerAnims = GetComponent<Animator>();
        rb = GetComponent<Rigidbody2D>();
        hp = maxHP;
        runSpeed = moveSpeed;
        dashCool = 0;
        buffer = 0;

        death = false;
        onGround = false;

        hurt = false;



    }

    // Update is called once per frame
    void Update()
    {
        if (!death)
        {
            // Refreshed first so jumping and the q check below use this frame's ground state.
            onGroundCheck();
            if (onGround)
            {
                JumpCheck();
            }


            RunCheck();
            checkBufferInputs();

            HellSwitch();


            playerAnims.SetFloat("YSpeed", rb.velocity.y);

            //Dashing
            playerAnims.SetFloat("DashCool", dashCool);
            if (dashCool > 0)
            {
                // Counts down in seconds of frame time and can end slightly below 0.
                dashCool -= Time.deltaTime;
            }
        }
    }

    private void AnimationDebug(string message)
    {
        Debug.Log(message);
    }

    //INPUTS

    public void HellSwitch()
    {
        if (Input.GetKeyDown("e") || Input.GetKeyDown("right shift")) {
            GameManager.ChangeEniv();
        }
        
    }

    // COLLIDE REACTIONS
    public void HitPlayer(Vector2 pos)
    {
        float xDif = pos.x - transform.position.x;
        // Pushes away from the hit source, to the right when it shares the player's x.
        float forceSign = xDif > 0 ? -1 : 1;
        // Knockback is a fixed horizontal impulse of 8; hp drops by one before DeathCheck picks
        // between death and hurt.
        Vector2 force = new Vector2(forceSign*8, 0);
        hp = hp - 1;
        rb.AddForce(force, ForceMode2D.Impulse);
        DeathCheck();

        // Stays on layer 10 until ResetHurt puts it back on layer 6.
        gameObject.layer = 10;
        
    }

    // DASHING

    void Dash()
    {
        dashing = true;
        playerAnims.SetBool("Dashing", dashing);
        
        // A scale x of exactly 0 leaves velocity unchanged; gravity stays off until DashEnd sets
        // it to 5.
        if (gameObject.transform.localScale.x > 0)
        {
            rb.velocity = new Vector2(10f, 0);
        } else if (gameObject.transform.localScale.x < 0)
        {
            rb.velocity = new Vector2(-10f, 0);
        }
        rb.gravityScale = 0f;
    }

    void DashEnd()
    {
        dashing = false;
        playerAnims.SetBool("Dashing", dashing);
        rb.gravityScale = 5f;
        rb.velocity = new Vector2(0, 0);
        // Stops the dash outright and starts a 0.3-second cooldown that Update counts down.
        dashCool = 0.3f;
    }

    // ATTACKING

    public void Attack(int num)
    {
        // num must be a valid index into attacks; the hitbox stays enabled until AttackEnd is
        // called with the same num.
        attacks[num].enabled = true;
    }

    public void AttackEnd(int num)
    {
        attacks[num].enabled = false;
    }

    // HEALING
    void Heal()
    {
        healing = true;
        playerAnims.SetBool("Healing", healing);
        // With moveSpeed 0, RunCheck computes zero movement and clears the Running flag until
        // HealEnd.
        moveSpeed = 0;
    }

    void HealEnd()
    {
        healing = false;
        playerAnims.SetBool("Healing", healing);
        moveSpeed = runSpeed;
        // Adds one hp only while alive and below 6, but a potion is used up either way.
        if (hp < maxHP && hp > 0)
        {
            hp = hp + 1;
        }
        potions--;
    }


    /// <summary>
    /// Only one action is buffered per frame: Return wins over q, and q wins over left shift. q
    /// also needs ground contact and a potion left.
    /// </summary>
    void checkBufferInputs()
    {
        // Attack
        if (Input.GetKeyDown(KeyCode.Return))
        {
            buffer = 1;
            playerAnims.SetInteger("Buffer", buffer);
        }
        else if (Input.GetKeyDown("q") && onGround && potions > 0)
        {

            buffer = 2;
            playerAnims.SetInteger("Buffer", buffer);
        }
        else if (Input.GetKeyDown(KeyCode.LeftShift))
        {
            buffer = 3;
            playerAnims.SetInteger("Buffer", buffer);
        }
    }
    public void ResetBuffer()
    {
        buffer = 0;
        playerAnims.SetInteger("Buffer", buffer);
    }

    void ResetHurt()
    {
        hurt = false;
        playerAnims.SetBool("Hurt", hurt);
        gameObject.layer = 6;
    }


    void RunCheck()
    {
        // Movement scales with frame time: moveSpeed 10, axis 1 and a 0.016 s frame give 0.16
        // units. Translate moves the transform directly rather than through the Rigidbody2D
        // velocity.
        float move = moveSpeed * Input.GetAxis("Horizontal") * Time.deltaTime; 
        if (move < 0)
        {
            // The sign of the scale sets facing, which Dash reads to pick its direction.
            gameObject.transform.localScale = new Vector2(-2, 2);
            playerAnims.SetBool("Running", true);

        } else if (move > 0)
        {
            gameObject.transform.localScale = new Vector2(2, 2);
            playerAnims.SetBool("Running", true);

        } else
        {
            playerAnims.SetBool("Running", false);
        }
        transform.Translate(move, 0, 0);
    }

    bool onGroundCheck()
    { 
        Vector2 position = transform.position;
        Vector2 direction = Vector2.down;
        float distance = 1.0f;
        // 1024 is 1 << 10, so only colliders on layer 10 stop the 1-unit downward ray.
        int mask = 1024;
        if (Physics2D.Raycast(position, direction, distance, mask).collider != null)
        {
            // The result is stored in onGround and sent to the Animator; Update reads the field,
            // not the return value.
            onGround = true;
            playerAnims.SetBool("OnGround", onGround);
            return onGround;
        } else
        {
            onGround = false;
            playerAnims.SetBool("OnGround", onGround);
            return onGround;
        }
    }

    void JumpCheck()
    {
        if (Input.GetKeyDown("space"))
        {
            if (dashing == false && healing == false)
            {
                // onGround is cleared at once, so the q check later this frame already treats the
                // player as airborne.
                onGround = false;
                rb.AddForce(Vector2.up * jumpSpeed, ForceMode2D.Impulse);
            }

        }
    }

    void DeathCheck()
    {
        if (hp <= 0)
        {
            // Setting death ends all of Update's handling before scene 1 is loaded through the
            // GameManager on GM.
            death = true;
            playerAnims.SetBool("Death", death);
            GM.GetComponent<GameManager>().LoadScene1();
        } else
        {
            hurt = true;
            playerAnims.SetBool("Hurt", hurt);
        }

    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        // Tags Level1 to Level5 load the build index with the same number.
        if (collision.gameObject.CompareTag("Level1"))
        {
            GM.GetComponent<GameManager>().LoadScene1();
        }
        if (collision.gameObject.CompareTag("Level2"))
        {
            GM.GetComponent<GameManager>().LoadScene2();
        }
        if (collision.gameObject.CompareTag("Level3"))
        {
            GM.GetComponent<GameManager>().LoadScene3();
        }
        if (collision.gameObject.CompareTag("Level4"))
        {
            GM.GetComponent<GameManager>().LoadScene4();
        }
        if (collision.gameObject.CompareTag("Level5"))
        {
            GM.GetComponent<GameManager>().LoadScene5();
        }

        // Damaging triggers are recognised by layer, and the knockback direction comes from the
        // other object's position.
        if (collision.gameObject.layer == 9) // REACT TO 2D ATTACKS
        {
            Debug.Log("2ddamage");
            HitPlayer(collision.gameObject.transform.position);
        }
    }

    void OnCollisionEnter2D(Collision2D collision)
    {
    }

}
