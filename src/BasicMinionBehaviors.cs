using UnityEngine;

public class BasicMinionBehaviors : MinionBehaviors
{
    public override void MoveTo()
    {
        // Runs along x toward the player, as FKBehaviors runs the boss.
        float xDirection = player.transform.position.x - transform.position.x;
        if (xDirection > 0)
        {
            rb.velocity = new Vector2(5f, rb.velocity.y);
        }
        else if (xDirection < 0)
        {
            rb.velocity = new Vector2(-5f, rb.velocity.y);
        }
    }
}
