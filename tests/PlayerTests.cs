/*
 * Checks playerCharacter's jumping and walking on a player from Build. Jump keys go through Press
 * and the movement axes through Input.SetAxis, and the test reads back Rigidbody2D velocity and
 * the grounded and walking Animator flags.
 */
using UnityEngine;
using Xunit;
using static Level;

// Moving and jumping (playerCharacter).
public class PlayerTests : SceneTest
{
    [Fact]
    public void JumpsOnlyFromTheGroundAfterTheCooldownAndWalks()
    {
        GameObject player = Build();
        var body = player.GetComponent<Rigidbody2D>();
        var anim = player.GetComponent<Animator>();

        // The first jump works at once. W pressed right after is blocked while the player is still
        // grounded, and after 20 frames in the air, space is blocked because isGrounded is false.
        Press("space");
        float jump = body.velocity.y;
        Assert.True(jump > 0);
        Assert.True(anim.GetBool("isGrounded"));
        Press("w");
        Assert.Equal(jump, body.velocity.y);

        Step(20);
        Press("space");
        Assert.Equal(jump, body.velocity.y);
        Assert.False(anim.GetBool("isGrounded"));

        // Walking sets the horizontal speed to 10 in the axis direction, here -10, and leaves the
        // vertical speed at the jump value.
        Input.SetAxis("Horizontal", -1);
        Step();
        Assert.Equal(new Vector2(-10, jump), body.velocity);
        Assert.True(anim.GetBool("isWalking"));
        Input.SetAxis("Horizontal", 0);
        Step();
        Assert.False(anim.GetBool("isWalking"));
    }

    [Fact]
    public void AddsAMovingPlatformsSpeedAndMovesVerticallyWithoutGravity()
    {
        GameObject player = Build();
        var body = player.GetComponent<Rigidbody2D>();
        GameObject platform = Obj("platform", typeof(BoxCollider2D), typeof(Rigidbody2D));
        platform.layer = platformLayer;
        // The platform placed just below the player on platformLayer counts as ground. Its speed
        // of 3 adds to the walk speed of 10, giving 13.
        platform.transform.position = new Vector3(0, -1.1f);
        platform.GetComponent<Rigidbody2D>().velocity = new Vector2(3, 0);
        Input.SetAxis("Horizontal", 1);
        Step();
        Assert.Equal(13, body.velocity.x);

        Object.Destroy(platform);
        // With gravity off, the vertical axis drives y at the same speed of 10 as walking.
        body.gravityScale = 0;
        Input.SetAxis("Vertical", 1);
        Step(2);
        Assert.Equal(new Vector2(10, 10), body.velocity);
    }
}
