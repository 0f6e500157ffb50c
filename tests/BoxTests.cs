/*
 * Drives the box, meteor, bossDead_box, isRed, star2, testing and testingCannon components through
 * the Level helpers, then checks the Rigidbody2D and Animator state they leave behind. Each test
 * builds its objects and sets fields the way a scene would before the first frame. It then
 * advances with Step or feeds keys with Press before asserting. Shots and trigger contacts are
 * sent with SendMessage, so no physics contact has to happen for them to run.
 */
using UnityEngine;
using Xunit;
using static Level;

// Coloured boxes, meteors, freezing after the boss, colour props and try-out keys.
public class BoxTests : SceneTest
{
    /// <summary>
    /// Each row is one colour combination with the velocity and constraints expected after one
    /// frame. Red alone expects (0, 2) with X and rotation frozen. Adding blue lowers that to (0,
    /// 1) and frees only vertical movement, since the complement sets every constraint except
    /// FreezePositionY. Rows with yellow expect a negative x because the source sits to the right,
    /// for example red plus yellow gives (-2, 2) with only rotation frozen.
    /// </summary>
    [Theory]
    [InlineData(true, false, false, 0, 2, RigidbodyConstraints2D.FreezePositionX | RigidbodyConstraints2D.FreezeRotation)]
    [InlineData(true, true, false, 0, 1, ~RigidbodyConstraints2D.FreezePositionY)]
    [InlineData(false, true, true, -1, 0, ~RigidbodyConstraints2D.FreezePositionX)]
    [InlineData(true, false, true, -2, 2, RigidbodyConstraints2D.FreezeRotation)]
    [InlineData(true, true, true, -1, 1, RigidbodyConstraints2D.FreezeRotation)]
    public void ColoursSetTheVelocityAndConstraints(bool red, bool blue, bool yellow, float x, float y, RigidbodyConstraints2D constraints)
    {
        box crate = Box(new Vector3(0, 0));
        // The yellow rows move the box away from this source, so placing it at x = 3, right of the
        // box at the origin, makes the expected x velocity negative.
        crate.sourceForYellow = Obj("shooter").transform;
        crate.sourceForYellow.position = new Vector3(3, 0);
        var body = crate.GetComponent<Rigidbody2D>();
        // The colours as a scene sets them, before the box's first frame.
        crate.isRed = red;
        crate.isBlue = blue;
        crate.isYellow = yellow;
        // One frame is enough for the box to turn its colour flags into velocity and constraints.
        Step();
        Assert.Equal(new Vector2(x, y), body.velocity);
        Assert.Equal(constraints, body.constraints);
    }

    [Fact]
    public void InactiveBoxDoesNothing()
    {
        box crate = Box(new Vector3(0, 0));
        // With active false, the red flag must not give the upward speed of 2 seen in the first
        // theory row.
        crate.active = false;
        crate.isRed = true;
        Step();
        Assert.Equal(new Vector2(0, 0), crate.GetComponent<Rigidbody2D>().velocity);
    }

    [Fact]
    public void BossMeteorIsRecolouredByAShotLikeABox()
    {
        GameObject player = Build();
        boss b = Boss();
        b.transform.position = new Vector3(5, 3);
        // A short spawn timer makes the grey meteor clone appear within the StepUntil wait.
        b.timeTillSpawn = 0.1f;
        Assert.True(StepUntil(() => GameObject.Find("grey(Clone)")));
        Step();
        var rock = GameObject.Find("grey(Clone)").GetComponent<meteor>();
        // Before any shot, the meteor falls straight down at 30.
        Assert.Equal(new Vector2(0, -30), rock.GetComponent<Rigidbody2D>().velocity);

        // Key 3 selects the colour whose shot makes the meteor yellow, as the isYellow check below
        // confirms.
        Press("3");
        Press("mouse0");
        GameObject.Find("bullet(Clone)").SendMessage("OnTriggerEnter2D", rock.GetComponent<Collider2D>());
        Step();
        Assert.True(rock.active);
        // The shot records the player as the yellow source, which sets the direction of the slide.
        Assert.Same(player.transform, rock.sourceForYellow);
        Assert.True(rock.GetComponent<Animator>().GetBool("isYellow"));
        // Yellow slides it away from the player at speedVal per second, its height held.
        Vector3 start = rock.transform.position;
        Step(50);
        // An exact match means neither gravity nor the earlier downward speed of 30 still acts on
        // the rock.
        Assert.Equal(start + new Vector3(2, 0), rock.transform.position);
    }

    [Fact]
    public void BoxFreezesDelaySecondsAfterTheBossIsGone()
    {
        GameObject bossObject = Obj("boss");
        box crate = Box(new Vector3(0, 0));
        // With delay 1, the box must still be active 45 frames after the boss is destroyed and
        // frozen 10 frames later, so the two asserts bracket the delay.
        crate.gameObject.AddComponent<bossDead_box>().delay = 1;
        // One frame with the boss present comes first, so the components start while the boss
        // still exists.
        Step();
        Object.Destroy(bossObject);
        Step(45);
        Assert.True(crate.active);
        Step(10);
        Assert.False(crate.active);
        Assert.Equal(RigidbodyConstraints2D.FreezeAll, crate.GetComponent<Rigidbody2D>().constraints);
    }

    [Fact]
    public void PropsSetTheirColourFlags()
    {
        // An isRed component sets the Animator flag of the same name on its own object.
        var platform = Obj("platform", typeof(Animator), typeof(isRed)).GetComponent<Animator>();
        GameObject star = Obj("star", typeof(Animator), typeof(star2));
        star.GetComponent<star2>().reverse = true;
        // A second star left with reverse false shows that the flag is copied from the field, not
        // forced on.
        var plainStar = Obj("star", typeof(Animator), typeof(star2)).GetComponent<Animator>();
        Step();
        Assert.True(platform.GetBool("isRed"));
        Assert.True(star.GetComponent<Animator>().GetBool("reverse"));
        Assert.False(plainStar.GetBool("reverse"));
    }

    [Fact]
    public void TryOutKeysToggleFlagsAndFireOrCancelTheCannon()
    {
        var testBox = Obj("testBox", typeof(Animator), typeof(testing)).GetComponent<Animator>();
        var cannon = Obj("testCannon", typeof(Animator), typeof(testingCannon)).GetComponent<Animator>();
        // Pressing 1 twice leaves red off and pressing 3 once leaves yellow on, so these keys
        // toggle flags rather than select one colour, and blue stays off.
        Press("1");
        Press("3");
        Press("1");
        Assert.False(testBox.GetBool("isRed"));
        Assert.False(testBox.GetBool("isBlue"));
        Assert.True(testBox.GetBool("isYellow"));
        // F sets the cannon's fire flag and G clears it again.
        Press("f");
        Assert.True(cannon.GetBool("fire"));
        Press("g");
        Assert.False(cannon.GetBool("fire"));
    }
}
