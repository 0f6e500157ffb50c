/*
 * Exercises the player's arm (gunAndArm), the shot spawner (bulletSpawn), shots, the gun pickup,
 * the colour display and the crosshair on a player made by Build. The mouse is placed in screen
 * space by converting world points through Camera.main. Keys go through Press, and trigger
 * callbacks are sent with SendMessage. Observable state is read from Animator parameters such as
 * colour, from Rigidbody2D velocity, and from AudioSource.isPlaying for sounds.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static Level;

// The colour gun, its shots, pickup, colour display and crosshair.
public class GunTests : SceneTest
{
    [Fact]
    public void ArmTurnsToTheMouseAndFlipsPastNinetyDegrees()
    {
        GameObject player = Build();
        Transform arm = GameObject.Find("arm").transform;
        // Aiming 3 left and 1 up from the arm turns it past 90 degrees. That must flip the arm
        // sprite on Y and the player on X, and mirror the arm's first child to (4, -1).
        Input.mousePosition = Camera.main.WorldToScreenPoint(arm.position + new Vector3(-3, 1));
        Step();
        Assert.True(arm.GetComponent<SpriteRenderer>().flipY);
        Assert.True(player.GetComponent<SpriteRenderer>().flipX);
        Assert.Equal(new Vector3(1, 0), arm.localPosition);
        Assert.Equal(new Vector3(4, -1), arm.GetChild(0).localPosition);

        // Aiming 3 right and 1 up gives the arm a slope of 1/3, checked to four decimals, and puts
        // the child back at (4, 1).
        Input.mousePosition = Camera.main.WorldToScreenPoint(arm.position + new Vector3(3, 1));
        Step();
        Assert.Equal(1 / 3f, arm.right.y / arm.right.x, 4);
        Assert.False(player.GetComponent<SpriteRenderer>().flipX);
        Assert.Equal(new Vector3(4, 1), arm.GetChild(0).localPosition);
    }

    [Fact]
    public void ColourKeysStopAtHighestGunRightClickWrapsAndPauseBlocks()
    {
        Build();
        var gun = GameObject.Find("arm").GetComponent<gunAndArm>();
        var colour = gun.GetComponent<Animator>();
        var sound = GameObject.Find("changeGunSounds").GetComponent<AudioSource>();
        // With highestGun 1, only colours 0 and 1 are open. Key 3 is refused with no sound, mouse4
        // steps up to 1 with the change sound, and each right click wraps between the two.
        gun.highestGun = 1;
        Press("3");
        Assert.Equal(0, colour.GetInteger("colour"));
        Assert.False(sound.isPlaying);
        Press("mouse4");
        Assert.Equal(1, colour.GetInteger("colour"));
        Assert.True(sound.isPlaying);
        Press("mouse1");
        Assert.Equal(0, colour.GetInteger("colour"));
        Press("mouse1");
        Assert.Equal(1, colour.GetInteger("colour"));

        // A zero time scale stands for the paused game and must block the colour keys.
        Time.timeScale = 0;
        Press("1");
        Assert.Equal(1, colour.GetInteger("colour"));
    }

    [Fact]
    public void ClickFiresAShotAlongTheGunWithOneSound()
    {
        Build();
        Transform spawn = GameObject.Find("spawnPoint").transform;
        // Aiming up and to the right makes spawn.right point mostly upward, which the check that y
        // is above 0.5 confirms.
        Input.mousePosition = Camera.main.WorldToScreenPoint(new Vector3(8, 6));
        Step();
        Press("mouse0");
        GameObject shot = GameObject.Find("bullet(Clone)");
        Assert.Equal(spawn.position, shot.transform.position);
        // The shot starts at the spawn point and moves along the spawn point's right vector at
        // speed 30.
        Assert.Equal((Vector2)(spawn.right * 30), shot.GetComponent<Rigidbody2D>().velocity);
        Assert.True(spawn.right.y > 0.5f);
        // Of the sources on bulletSounds, exactly one plays for the shot.
        Assert.Single(GameObject.Find("bulletSounds").GetComponents<AudioSource>(), s => s.isPlaying);
    }

    [Fact]
    public void NoShotWhilePausedWithShootOffOrWithoutAnArm()
    {
        Build();
        var spawn = GameObject.Find("spawnPoint").GetComponent<bulletSpawn>();
        // Three blocked cases run in turn: shoot switched off, the game paused, and no object
        // named arm. None of them may leave a shot behind.
        spawn.shoot = false;
        Press("mouse0");
        spawn.shoot = true;
        Time.timeScale = 0;
        Press("mouse0");
        Time.timeScale = 1;
        GameObject.Find("arm").name = "gun";
        Press("mouse0");
        Assert.Null(GameObject.Find("bullet(Clone)"));
    }

    [Fact]
    public void ShotFlipsItsColourOnInteractObjectsAndAnyContactRemovesIt()
    {
        GameObject player = Build();
        box crate = Box(new Vector3(5, 0));
        // The box starts inactive so the test can show a shot hit reactivating it.
        crate.active = false;
        var flags = crate.GetComponent<Animator>();
        Press("2");
        Press("mouse0");
        GameObject shot = GameObject.Find("bullet(Clone)");
        // A shot never collides with the player who fired it.
        Assert.True(Physics2D.GetIgnoreCollision(shot.GetComponent<Collider2D>(), player.GetComponent<Collider2D>()));
        // The shot keeps the colour chosen when it was fired: switching to key 3 before the hit
        // still gives isBlue, not isYellow.
        Press("3");
        shot.SendMessage("OnTriggerEnter2D", crate.GetComponent<Collider2D>());
        Step();
        // The comparison with null is true once Unity has destroyed the shot, even though the
        // variable still holds it.
        Assert.True(shot == null);
        Assert.True(flags.GetBool("isBlue"));
        Assert.False(flags.GetBool("isYellow"));
        Assert.True(crate.active);
        Assert.Same(player.transform, crate.sourceForYellow);

        Press("mouse0");
        // A shot that hits the ground is removed and leaves the box flags unchanged.
        GameObject.Find("bullet(Clone)").SendMessage("OnTriggerEnter2D", Hit("ground"));
        Step();
        Assert.Null(GameObject.Find("bullet(Clone)"));
        Assert.False(flags.GetBool("isYellow"));
        // A second blue shot turns isBlue back off, so a shot toggles its colour flag.
        Press("2");
        Press("mouse0");
        GameObject.Find("bullet(Clone)").SendMessage("OnTriggerEnter2D", crate.GetComponent<Collider2D>());
        // No Step is needed here, because the flag changes inside the trigger call itself.
        Assert.False(flags.GetBool("isBlue"));
    }

    [Fact]
    public void PickupGivesTheGunAndIsRemoved()
    {
        GameObject player = Build();
        var gun = player.GetComponentInChildren<gunAndArm>();
        var spawn = player.GetComponentInChildren<bulletSpawn>();
        // The gun and shooting are switched off first, so the test can see the pickup restore
        // both.
        gun.isGun = spawn.shoot = false;
        gun.highestGun = 0;
        GameObject pickup = Obj("gunPickup", typeof(gunPickup));
        pickup.GetComponent<gunPickup>().newHighestGun = 2;
        Step();
        // The trigger is sent one frame after the pickup is created, so the pickup has started
        // first.
        pickup.SendMessage("OnTriggerEnter2D", player.GetComponent<Collider2D>());
        Step();
        Assert.Equal(2, gun.highestGun);
        Assert.True(gun.isGun && spawn.shoot);
        Assert.True(GameObject.Find("changeGunSounds").GetComponent<AudioSource>().isPlaying);
        Assert.True(pickup == null);
    }

    [Fact]
    public void ColourDisplayFollowsTheArmAndHidesWithoutAGun()
    {
        Build();
        GameObject display = Obj("gunUI", typeof(Animator), typeof(gunUI));
        Press("3");
        // Key 3 gives the colour value 2, so the display copies the arm's zero-based colour index.
        Assert.Equal(2, display.GetComponent<Animator>().GetInteger("colour"));
        GameObject.Find("arm").GetComponent<gunAndArm>().isGun = false;
        Step();
        // The display deactivates its own GameObject once isGun is false.
        Assert.False(display.activeSelf);
    }

    [Fact]
    public void CrosshairIsDrawnOnTheMouseAndTheCursorShowsWhilePaused()
    {
        var image = new Texture2D(100, 50);
        Obj("crosshair", typeof(crosshairs)).GetComponent<crosshairs>().crosshairImage = image;
        Input.mousePosition = new Vector3(500, 300);
        Step();
        // For a 100 by 50 image with the mouse at (500, 300), the rect is 20 by 10, one fifth of
        // the image. It is centred on the mouse with y flipped: x = 500 - 10 = 490 and y =
        // Screen.height - 300 - 5.
        Assert.Equal((new Rect(490, Screen.height - 305, 20, 10), (Texture)image), GUI.drawn.Single());
        Assert.False(Cursor.visible);
        Time.timeScale = 0;
        Step();
        Assert.True(Cursor.visible);
        // After the paused frame there is still only a single draw recorded.
        Assert.Single(GUI.drawn);
    }
}
