using UnityEngine;

/// <summary>
/// The no-argument and int-argument methods here are called by animation events by name. Renaming
/// one breaks the events that point at it. The int argument is an array index and must be within
/// the length of the array that method uses, or an IndexOutOfRangeException is thrown.
/// </summary>
public class HitBoxManager : MonoBehaviour
{
    public BoxCollider2D Attack1;
    public BoxCollider2D FKHBAttk1;
    public BoxCollider2D Attack2;
    public BoxCollider2D FKHBAttk2;
    /// <summary>
    /// The callers pass these index numbers directly, so element 0 is only reached if an event
    /// passes 0.
    /// </summary>
    public BoxCollider2D[] Attack3; // index 1 - first hb, 2 - second hb
    public BoxCollider2D FKHBAttk3;
    public BoxCollider2D[] FireSlam; // 1- slam 2- scatter
    public BoxCollider2D[] FKHBFireSlam; // 1- slam 2- scatter
    public BoxCollider2D[] FKHBJump;
    public BoxCollider2D Defend;
    public BoxCollider2D FKHBDefend;
    public BoxCollider2D DefaultHB;
    // num is to select which collider is used

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    void HBJump(int num)
    {
        int layerMask = 1 << 6;
        // Switched on before the query, since a disabled collider reports empty bounds.
        FKHBJump[num].enabled = true;
        DefaultHB.enabled = false;

        // Runs the the Physics2D.OverlapBoxAll
        Collider2D[] hitColliders = Physics2D.OverlapBoxAll(FKHBJump[num].bounds.center, 2 * FKHBJump[num].bounds.extents, 0, layerMask);
        foreach (var hitCollider in hitColliders)
        {
            // this is the part that would actually perform damage
            hitCollider.gameObject.GetComponent<PlayerInput>().HitPlayer(FKHBJump[num].transform.position);
            Debug.Log(hitCollider.gameObject.name);
        }

    }
    /// <summary>
    /// DefaultHB is not restored here.
    /// </summary>
    void DeactiveHBJump(int num)
    {
        FKHBJump[num].enabled = false;
    }
    /// <summary>
    /// A hit is applied once per call, against whatever overlaps at that moment. A player inside
    /// both boxes is hit twice, once for each box.
    /// </summary>
    void Attack1HB()
    {
        
        Attack1.enabled = true;
        FKHBAttk1.enabled = true;
        DefaultHB.enabled = false;

        // Width and height are twice the extents, so this is the full bounds size. Extents of
        // (0.5, 1) give a 1 by 2 box around the centre.
        Collider2D[] colliders = Physics2D.OverlapBoxAll(Attack1.bounds.center, 2 * Attack1.bounds.extents, 0); // check for all overlapping colliders idk how it works
        Collider2D[] colliderss = Physics2D.OverlapBoxAll(FKHBAttk1.bounds.center, 2 * FKHBAttk1.bounds.extents, 0); // check for all overlapping colliders idk how it works
        // Damage is taken from the main box first, then from the FK box. HitPlayer receives the
        // position of the box that made the hit.
        foreach (Collider2D col in colliders) // iterate through colliders
        {
            if (col.gameObject.layer == 6) // this will allow the collider to check if it is colliding with the Friendly Player Layer
            {
                // this is the part that would actually perform damage
                col.gameObject.GetComponent<PlayerInput>().HitPlayer(Attack1.transform.position);
            }
        }
        foreach (Collider2D col in colliderss) // iterate through colliders
        {
            if (col.gameObject.layer == 6) // this will allow the collider to check if it is colliding with the Friendly Player Layer
            {
                // this is the part that would actually perform damage
                col.gameObject.GetComponent<PlayerInput>().HitPlayer(FKHBAttk1.transform.position);
            }
        }
    }
    /// <summary>
    /// Turning DefaultHB back on is what returns the enemy to its normal hit box after the attack.
    /// </summary>
    void DeactiveAttack1HB()
    {
        Attack1.enabled = false;
        FKHBAttk1.enabled = false;
        DefaultHB.enabled = true;
    }
    void Attack2HB()
    {
        Attack2.enabled = true;
        FKHBAttk2.enabled = true;
        DefaultHB.enabled = false;

        Collider2D[] colliders = Physics2D.OverlapBoxAll(Attack2.bounds.center, 2 * Attack2.bounds.extents, 0); // check for all overlapping colliders idk how it works
        Collider2D[] colliderss = Physics2D.OverlapBoxAll(FKHBAttk2.bounds.center, 2 * FKHBAttk2.bounds.extents, 0); // check for all overlapping colliders idk how it works
        foreach (Collider2D col in colliders) // iterate through colliders
        {
            if (col.gameObject.layer == 6) // this will allow the collider to check if it is colliding with the Friendly Player Layer
            {
                // this is the part that would actually perform damage
                col.gameObject.GetComponent<PlayerInput>().HitPlayer(Attack2.transform.position);
            }
        }
        foreach (Collider2D col in colliderss) // iterate through colliders
        {
            if (col.gameObject.layer == 6) // this will allow the collider to check if it is colliding with the Friendly Player Layer
            {
                // this is the part that would actually perform damage
                col.gameObject.GetComponent<PlayerInput>().HitPlayer(FKHBAttk2.transform.position);
            }
        }
    }
    void DeactiveAttack2HB()
    {
        Attack2.enabled = false;
        FKHBAttk2.enabled = false;
        DefaultHB.enabled = true;
    }
    void Attack3HB(int num)
    {
        // The collider is enabled before its bounds are read, since a disabled collider reports
        // empty bounds and the overlap query would then find nothing.
        Attack3[num].enabled = true;
        FKHBAttk3.enabled = true;
        DefaultHB.enabled = false;
        Collider2D[] colliders = Physics2D.OverlapBoxAll(Attack3[num].bounds.center, 2 * Attack3[num].bounds.extents, 0); // check for all overlapping colliders idk how it works
        Collider2D[] colliderss = Physics2D.OverlapBoxAll(FKHBAttk3.bounds.center, 2 * FKHBAttk3.bounds.extents, 0); // check for all overlapping colliders idk how it works
        foreach (Collider2D col in colliders) // iterate through colliders
        {
            if (col.gameObject.layer == 6) // this will allow the collider to check if it is colliding with the Friendly Player Layer
            {
                // this is the part that would actually perform damage
                col.gameObject.GetComponent<PlayerInput>().HitPlayer(Attack3[num].transform.position);

            }
        }
        foreach (Collider2D col in colliderss) // iterate through colliders
        {
            if (col.gameObject.layer == 6) // this will allow the collider to check if it is colliding with the Friendly Player Layer
            {
                // this is the part that would actually perform damage
                col.gameObject.GetComponent<PlayerInput>().HitPlayer(FKHBAttk3.transform.position);
            }
        }
    }
    /// <summary>
    /// Unlike the Attack1 and Attack2 deactivators, this leaves DefaultHB disabled. An animation
    /// event for ResetDefault has to turn it back on.
    /// </summary>
    void DeactiveAttack3HB(int num)
    {
        Attack3[num].enabled = false;
        FKHBAttk3.enabled = false;
    }
    void FSHB(int num)
    {
        FireSlam[num].enabled = true;
        DefaultHB.enabled = false;
        Collider2D[] colliders = Physics2D.OverlapBoxAll(FireSlam[num].bounds.center, 2 * FireSlam[num].bounds.extents, 0); // check for all overlapping colliders idk how it works
        foreach (Collider2D col in colliders) // iterate through colliders
        {
            if (col.gameObject.layer == 6) // this will allow the collider to check if it is colliding with the Friendly Player Layer
            {
                // this is the part that would actually perform damage
                col.gameObject.GetComponent<PlayerInput>().HitPlayer(FireSlam[num].transform.position);
            }
        }
    }
    /// <summary>
    /// DefaultHB stays disabled here as well, so ResetDefault is needed after the slam ends.
    /// </summary>
    void DeactiveFSHB(int num)
    {
        FireSlam[num].enabled = false;
    }
    /// <summary>
    /// Works like FSHB, but on the FK fire-slam array, which uses the same index meaning: 1 for
    /// slam, 2 for scatter.
    /// </summary>
    void FSFKHB(int num) // FSFKHB means FireSlam Feverkatanihanabi
    {
        FKHBFireSlam[num].enabled = true;
        DefaultHB.enabled = false;
        Collider2D[] colliders = Physics2D.OverlapBoxAll(FKHBFireSlam[num].bounds.center, 2 * FKHBFireSlam[num].bounds.extents, 0); // check for all overlapping colliders idk how it works
        foreach (Collider2D col in colliders) // iterate through colliders
        {
            if (col.gameObject.layer == 6) // this will allow the collider to check if it is colliding with the Friendly Player Layer
            {
                // this is the part that would actually perform damage
                col.gameObject.GetComponent<PlayerInput>().HitPlayer(FKHBFireSlam[num].transform.position);
            }
        }
    }
    void DeactiveFSFKHB(int num) // FSFKHB means FireSlam Feverkatanihanabi
    {
        FKHBFireSlam[num].enabled = false;
    }
    void DefendHB()
    {
        Defend.enabled = true;
        FKHBDefend.enabled = true;
        DefaultHB.enabled = false;
        Collider2D[] colliders = Physics2D.OverlapBoxAll(Defend.bounds.center, 2 * Defend.bounds.extents, 0); // check for all overlapping colliders idk how it works
        Collider2D[] colliderss = Physics2D.OverlapBoxAll(FKHBDefend.bounds.center, 2 * FKHBDefend.bounds.extents, 0); // check for all overlapping colliders idk how it works

        foreach (Collider2D col in colliders) // iterate through colliders
        {
            if (col.gameObject.layer == 7) // if it is colliding with something on layer 7, the friender player bullet layer
            {
                // Counter runs once for each bullet-layer collider found in the same frame, so two
                // bullets trigger it twice.
                Defend.gameObject.GetComponent<Defend>().Counter();
            }
        }
        // The guard's FK box also damages the player, so defending can still hurt a player
        // standing close by.
        foreach (Collider2D col in colliderss) // iterate through colliders
        {
            if (col.gameObject.layer == 6) // if it collides with something on layer 6, friendly player layer
            {
                col.gameObject.GetComponent<PlayerInput>().HitPlayer(FKHBDefend.transform.position); // applies damage or hitstun
            }
        }
    }
    void DeactiveDefendHB()
    {
        Defend.enabled = false;
        FKHBDefend.enabled = false;
        DefaultHB.enabled = true;
    }
    /// <summary>
    /// This is the only way back to DefaultHB after the Attack3, fire-slam, fire-slam FK and jump
    /// hit boxes.
    /// </summary>
    void ResetDefault()
    {
        DefaultHB.enabled = true;
    }
}
