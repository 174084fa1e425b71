/*
 * Checks the minion: it stays grounded, sets its attack flag again, moves at speed 5, faces the
 * player by the sign of its x scale, and reports sight and attack range from the player's distance
 * and layer.
 */
using UnityEngine;
using Xunit;

public class MinionTests : GameTest
{
    [Fact]
    public void StandsOnTheGroundAndAttacksNowAndThen()
    {
        Assert.True(Param("Minion", "grounded"));
        // Removing the value first means the later check passes only if the minion sets attack
        // again within the 400 frames.
        Get<Animator>("Minion").values.Remove("attack");
        Step("", 400);
        Assert.True(Param("Minion", "attack"));
        Step("Minion.MoveTo");
        Assert.Equal(5, Get<Rigidbody2D>("Minion").velocity.x);

        Place("PlayerChar", -12);
        Step("Minion.Turn");
        Assert.Equal(-1, Of("Minion").localScale.x);
        Place("PlayerChar", 0);
        Step("Minion.Turn");
        Assert.Equal(1, Of("Minion").localScale.x);
    }

    [Fact]
    public void SeesThePlayerInItsZoneAndKnowsWhenItCanAttack()
    {
        var minion = Get<MinionBehaviors>("Minion");
        // At x -4 the player is not seen, at -6 it is seen but out of attack range, and at -8 it
        // can be attacked.
        Place("PlayerChar", -4);
        Step();
        Assert.False(Param("Minion", "SeeEnemy"));
        Place("PlayerChar", -6);
        Step();
        Assert.True(Param("Minion", "SeeEnemy"));
        Assert.False(minion.canAttack);
        Place("PlayerChar", -8);
        Step();
        Assert.True(minion.canAttack);

        Player.gameObject.layer = 10;
        Step();
        Assert.False(Param("Minion", "SeeEnemy"));
        Player.gameObject.layer = 6;
        Step();
        Assert.True(Param("Minion", "SeeEnemy"));

        Place("PlayerChar", -3);
        Step();
        // Cleared by hand before the player moves to layer 10, so canAttack stays false while
        // SeeEnemy keeps its last value, true.
        minion.canAttack = false;
        Player.gameObject.layer = 10;
        Step();
        Assert.False(minion.canAttack);
        Assert.True(Param("Minion", "SeeEnemy"));
    }
}
