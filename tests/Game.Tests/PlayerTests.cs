/*
 * Drives the player through keys and named method calls in step lines: running and facing, jumping
 * and landing, the one-action input buffer, dashing and its cooldown, healing with potions,
 * attacks on the boss and minion, and damage up to death and a reload of scene 1.
 */
using UnityEngine;
using Xunit;

public class PlayerTests : GameTest
{
    [Fact]
    public void RunsTurnsJumpsAndLands()
    {
        Step("a");
        Assert.True(Player.transform.position.x < 0);
        Assert.Equal(-2, Player.transform.localScale.x);
        Assert.True(Param("PlayerChar", "Running"));
        Step("d");
        Assert.Equal(2, Player.transform.localScale.x);
        Step();
        Assert.False(Param("PlayerChar", "Running"));

        Step("space");
        Assert.True((float)Value("PlayerChar", "YSpeed") > 0);
        Step("", 3);
        Assert.False(Param("PlayerChar", "OnGround"));
        Step("", 30);
        Assert.True(Param("PlayerChar", "OnGround"));
        Assert.Equal(0.8f, Player.transform.position.y, 2);
    }

    [Fact]
    public void BuffersOneActionAFrame()
    {
        // Each key stores its own buffer code: return 1, q 2, left shift 3.
        Step("return");
        Assert.Equal(1, Player.buffer);
        Step("q");
        Assert.Equal(2, Player.buffer);
        Step("leftshift");
        Assert.Equal(3, Player.buffer);
        Step("Slash.ResetBuffer");
        Assert.Equal(0, Player.buffer);
        Assert.Equal(0, Value("PlayerChar", "Buffer"));

        Step("q return");
        Assert.Equal(1, Player.buffer);
        // After the reset, a jump and three frames in the air make q leave the buffer at 0; back
        // on the ground after 40 frames, q still gives 0 once no potions are left.
        Step("Slash.ResetBuffer space");
        Step("", 3);
        Step("q");
        Assert.Equal(0, Player.buffer);
        Step("", 40);
        Player.potions = 0;
        Step("q");
        Assert.Equal(0, Player.buffer);
    }

    [Fact]
    public void DashesTheWayItFacesThenCoolsDown()
    {
        var rb = Get<Rigidbody2D>("PlayerChar");
        Step("PlayerChar.Dash");
        Assert.Equal(10, rb.velocity.x);
        Assert.Equal(0, rb.gravityScale);
        Assert.True(Param("PlayerChar", "Dashing"));
        Step("a");
        Step("PlayerChar.Dash");
        Assert.Equal(-10, rb.velocity.x);

        // DashEnd stops the dash, restores gravity scale 5 and starts a 0.3 cooldown, which falls
        // by 0.02 in the next frame.
        Step("PlayerChar.DashEnd");
        Assert.Equal(0, rb.velocity.x);
        Assert.Equal(5, rb.gravityScale);
        Assert.Equal(0.3f, (float)Value("PlayerChar", "DashCool"), 3);
        Step();
        Assert.Equal(0.28f, (float)Value("PlayerChar", "DashCool"), 3);
    }

    [Fact]
    public void HealsOnePointWithAPotion()
    {
        // One heal takes 4 hp to 5 and leaves 2 potions; two more heals use both potions but leave
        // hp at 6, not 7.
        Player.hp = 4;
        Step("PlayerChar.Heal");
        Assert.True(Param("PlayerChar", "Healing"));
        Assert.Equal(0, Player.moveSpeed);
        // While healing, move speed is 0, so d and space neither move the player from x 0 nor lift
        // it off the ground.
        Step("d space");
        Assert.Equal(0, Player.transform.position.x);
        Assert.True(Param("PlayerChar", "OnGround"));

        Step("PlayerChar.HealEnd");
        Assert.Equal(5, Player.hp);
        Assert.Equal(2, Player.potions);
        Assert.Equal(10, Player.moveSpeed);
        Step("PlayerChar.Heal");
        Step("PlayerChar.HealEnd");
        Step("PlayerChar.Heal");
        Step("PlayerChar.HealEnd");
        Assert.Equal(6, Player.hp);
        Assert.Equal(0, Player.potions);
    }

    [Fact]
    public void AttacksHurtTheBossKillTheMinionAndMeetTheGuard()
    {
        Place("PlayerChar", 10);
        Step("d PlayerChar.Attack(0)");
        Assert.Equal(19, FKStats.FKhp);
        Step("PlayerChar.AttackEnd(0)");
        Assert.False(Get<Collider2D>("Slash").enabled);

        Place("PlayerChar", 11);
        Step();
        Assert.Equal(19, FKStats.FKhp);

        Place("PlayerChar", 10);
        // With DefendHB in the same line, the attack sets the boss's Hit flag but its hp stays at
        // 19.
        Step("FK.DefendHB PlayerChar.Attack(0)");
        Assert.True(Param("FK", "Hit"));
        Assert.Equal(19, FKStats.FKhp);

        Step("PlayerChar.AttackEnd(0) PlayerChar.ResetHurt");
        Place("PlayerChar", -11.5f);
        Step("PlayerChar.Attack(0)");
        Assert.True(Param("Minion", "death"));
        Assert.True(Param("Minion", "dead"));
    }

    [Fact]
    public void SpikesHurtAndTheLastPointKills()
    {
        var rb = Get<Rigidbody2D>("PlayerChar");
        // Spikes at x -19 leave 5 hp, push the player right, set Hurt and move it to layer 10
        // until ResetHurt puts it back in layer 6.
        Place("PlayerChar", -19);
        Step();
        Assert.Equal(5, Player.hp);
        Assert.True(rb.velocity.x > 0);
        Assert.True(Param("PlayerChar", "Hurt"));
        Assert.Equal(10, Player.gameObject.layer);
        Step("PlayerChar.ResetHurt");
        Assert.Equal(6, Player.gameObject.layer);
        Assert.False(Param("PlayerChar", "Hurt"));

        var player = Player;
        rb.velocity = new Vector2();
        Place("PlayerChar", 10);
        Step("FK.Attack1HB");
        Assert.True(rb.velocity.x < 0);
        // With 1 hp, a ResetHurt away from the spikes and a return to them kill the player: its
        // Animator sets Death, and scene 1 loads again with a new player object.
        Player.hp = 1;
        Place("PlayerChar", -15);
        Step("PlayerChar.ResetHurt");
        Place("PlayerChar", -19);
        Step();
        Assert.True(player.GetComponent<Animator>().GetBool("Death"));
        Assert.NotSame(player, Player);
        Assert.Equal(1, UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex);
    }
}
