using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class BossTests : GameTest
{
    /// <summary>
    /// The boss picks its state at random, so the tests compare the set of states seen over many
    /// frames.
    /// </summary>
    static HashSet<int> States(int frames)
    {
        var states = new HashSet<int>();
        for (int i = 0; i < frames; i++)
        {
            Step();
            states.Add((int)Value("FK", "State"));
        }
        return states;
    }

    [Fact]
    public void PicksAStateFromTheDistanceBand()
    {
        // The player stands at 0 and FK starts at 12, so each Place sets the distance: 12 gives
        // only state 1, 5 gives 2 or 6, and 2 gives 3, 4, 7 or 10.
        Assert.Equal(new HashSet<int> { 1 }, States(20));
        Place("FK", 5);
        Assert.Equal(new HashSet<int> { 2, 6 }, States(60));
        Place("FK", 2);
        Assert.Equal(new HashSet<int> { 3, 4, 7, 10 }, States(100));
        // At 9 hp, states 5, 8 and 9 join the near band.
        FKStats.FKhp = 9;
        Assert.Equal(new HashSet<int> { 3, 4, 5, 7, 8, 9, 10 }, States(200));

        // While in action, FK is expected to keep state 4 and face the player on its left (scale
        // -3); OutAction turns it back.
        Step("FK.InAction");
        Place("FK", -2);
        Assert.Equal(new HashSet<int> { 4 }, States(20));
        Assert.Equal(-3, Of("FK").localScale.x);
        Step("FK.OutAction");
        Assert.Equal(3, Of("FK").localScale.x);
    }

    [Fact]
    public void RunsJumpsAndHoldsItsChoice()
    {
        var rb = Get<Rigidbody2D>("FK");
        Step("FK.RunTo");
        Assert.True(Param("FK", "Running"));
        Assert.Equal(-10, rb.velocity.x);
        // Stops once the run ends. FK should halt between 3.6 and 4.2, short of the player at 0.
        for (int i = 0; i < 100 && Param("FK", "Running"); i++)
        {
            Step();
        }
        Assert.InRange(Of("FK").position.x, 3.6f, 4.2f);

        Place("FK", 5);
        rb.velocity = new Vector2();
        Step("FK.JumpTo");
        // The jump covers the distance in 0.68: from 5 that is -5 / 0.68 ≈ -7.35.
        Assert.Equal(-5 / 0.68f, rb.velocity.x, 2);
        Assert.True(rb.velocity.y > 15);
        foreach (var x in new[] { 5f, -5f })
        {
            Place("FK", x);
            rb.velocity = new Vector2();
            Step();
            Step("FK.JumpAndAttack");
            // JumpAndAttack aims 1.3 short of the player on FK's own side: from 5, (1.3 - 5) /
            // 0.68 ≈ -5.44; from -5, (5 - 1.3) / 0.68 ≈ 5.44.
            Assert.Equal((x > 0 ? 1.3f - x : -x - 1.3f) / 0.68f, rb.velocity.x, 2);
        }

        Step("FK.ResetState FK.SetCooldown(2)");
        Assert.Equal(new HashSet<int> { 0 }, States(50));
    }

    [Fact]
    public void LosesHpToPlayerHitsAndChangesPhase()
    {
        Step();
        Assert.False(Param("FK", "Phase2"));
        FKStats.FKhp = 2;
        Place("PlayerChar", 10);
        // Facing right at 10, the slash reaches FK at 12. Going from 2 hp to 1 turns on Phase2
        // without Dead.
        Step("d PlayerChar.Attack(0)");
        Assert.Equal(1, FKStats.FKhp);
        Assert.True(Param("FK", "Phase2"));
        Assert.False(Param("FK", "Dead"));
        // AttackEnd comes first so that the next Attack counts as a new hit.
        Step("PlayerChar.AttackEnd(0)");
        Step("PlayerChar.Attack(0)");
        Assert.Equal(0, FKStats.FKhp);
        Assert.True(Param("FK", "Dead"));
        FKStats.FKhp = 10;
        // FK's hp is static, but reloading the level must still start with Phase2 off.
        Program.Start(1);
        Step("", 2);
        Assert.False(Param("FK", "Phase2"));
    }

    [Fact]
    public void HitBoxesHurtThePlayerAndSwapTheDefaultBox()
    {
        var defaultBox = Get<Collider2D>("DefaultHB");
        // Each round starts at 6 hp within FK's reach and must cost exactly one point. It then
        // clears the hurt state and restores the default box.
        void Hits(string messages, int hits, bool defaultAfter)
        {
            Place("PlayerChar", 10);
            Player.hp = 6;
            Step(messages);
            Assert.Equal(6 - hits, Player.hp);
            Assert.Equal(defaultAfter, defaultBox.enabled);
            Step("PlayerChar.ResetHurt FK.ResetDefault");
        }
        Hits("FK.Attack1HB", 1, false);
        Assert.True(Get<Collider2D>("Attack1").enabled && Get<Collider2D>("FKHBAttk1").enabled);
        Hits("FK.Attack1HB FK.DeactiveAttack1HB", 1, true);
        Assert.False(Get<Collider2D>("Attack1").enabled || Get<Collider2D>("FKHBAttk1").enabled);
        Hits("FK.Attack2HB FK.DeactiveAttack2HB", 1, true);
        // After Attack3, FS and FSFK, the default box stays off even once they are deactivated.
        Hits("FK.Attack3HB(1) FK.DeactiveAttack3HB(1)", 1, false);
        Hits("FK.FSHB(1) FK.DeactiveFSHB(1)", 1, false);
        Hits("FK.FSFKHB(2) FK.DeactiveFSFKHB(2)", 1, false);
        Hits("FK.DefendHB FK.DeactiveDefendHB", 1, true);
        Hits("FK.HBJump(0)", 1, false);
        Assert.True(defaultBox.enabled);

        // At 0 the player is out of the boxes' reach and keeps full hp.
        Place("PlayerChar", 0);
        Player.hp = 6;
        Step("FK.Attack1HB FK.DeactiveAttack1HB");
        Assert.Equal(6, Player.hp);
        Place("PlayerChar", 10);
        // Without ResetHurt in between, switching Attack1 off and on again costs no second point.
        Step("FK.Attack1HB");
        Step("FK.DeactiveAttack1HB FK.Attack1HB");
        Assert.Equal(5, Player.hp);

        Get<Rigidbody2D>("PlayerChar").velocity = new Vector2();
        Place("PlayerChar", 8);
        Step("PlayerChar.ResetHurt FK.DeactiveAttack1HB PlayerChar.Attack(0)");
        // Sent outside a frame while the player's slash is out, the defend shows Hit.
        GameObject.Find("FK").SendMessage("DefendHB");
        Assert.True(Param("FK", "Hit"));
        Place("PlayerChar", 9);
        Step("FK.DefendHB");
        Assert.Equal(4, Player.hp);
    }
}
