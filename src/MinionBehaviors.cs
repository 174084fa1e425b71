/*
 * Base class for minions whose state Detecting writes: it holds action flags, the Animator, body
 * and player references, and helpers that face the player and set animation parameters, while
 * subclasses supply MoveTo.
 */
using UnityEngine;

public abstract class MinionBehaviors : MonoBehaviour
{
    public bool spotted;
    public bool canAttack;
    public bool inAction;
    public BasicMinionAI stats;
    public Animator anims;

    public Rigidbody2D rb;

    public GameObject player;

    public float attackDist;

    // Start is called before the first frame update
    void Start()
    {

    }

    abstract public void MoveTo();

    public void Turn(){
        float xDirection = player.transform.position.x - transform.position.x;
        // Reduces the x offset to its sign, +1 with the player to the right and -1 to the left; an
        // offset of 0 gives NaN, so neither test below passes and no flip happens.
        float dir = xDirection / Mathf.Abs(xDirection);

        // Flips the sprite when it faces away from the player.
        if((transform.localScale.x < 0 && dir > 0) || (transform.localScale.x > 0 && dir < 0)){
            transform.localScale = new Vector2(-transform.localScale.x, transform.localScale.y);
        }
    }

    public void Attack(){
        inAction = true;
    }

    public void Hit(){
        anims.SetTrigger("Hit");
    }

    public void Spotted(){
        anims.SetBool("SeeEnemy", true);
    }
    public void Lost(){
        anims.SetBool("SeeEnemy", false);
    }
}
