/*
 * Covers the death trap and the breaking platform (death), collider removal (destroyObjects),
 * saved progress (levelManager), the end-of-level fade (fadeout), debug keys, the pause menu
 * (gameController) and level music (music). The helpers Fade and PauseMenu build the named objects
 * those components use, such as sound sources and the fade Animator, before any frames run. Scene
 * changes are read back through SceneManager.GetActiveScene().name, which stays null while no
 * scene has been loaded in the test.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using static Level;

// Deadly platforms, collider removers, progress, level end, pause menu, music.
public class LevelTests : SceneTest
{
    [Fact]
    public void DeadlyPlatformKillsThePlayerWithOneSound()
    {
        GameObject player = Build();
        // Both named sound objects are built because death uses them. With two death sources
        // present, exactly one must play per kill.
        Obj("meteor sound", typeof(AudioSource));
        var sounds = Obj("death sounds", typeof(AudioSource), typeof(AudioSource)).GetComponents<AudioSource>();
        var trap = Obj("spikes", typeof(death)).GetComponent<death>();
        trap.animDeath = Obj("deathAnimation");
        Step();
        // The stay callback freezes the player, marks it dead, plays one sound and consumes the
        // death animation object.
        trap.gameObject.SendMessage("OnTriggerStay2D", player.GetComponent<Collider2D>());
        Step();
        Assert.Equal(RigidbodyConstraints2D.FreezeAll, player.GetComponent<Rigidbody2D>().constraints);
        Assert.True(player.GetComponent<Animator>().GetBool("isDead"));
        Assert.Single(sounds, s => s.isPlaying);
        Assert.True(trap.animDeath == null);
        // All sounds are stopped, and a second contact then plays none, so a player is killed only
        // once.
        sounds.ToList().ForEach(s => s.Stop());
        trap.gameObject.SendMessage("OnTriggerStay2D", player.GetComponent<Collider2D>());
        Assert.DoesNotContain(sounds, s => s.isPlaying);
        // The player object is removed within the next 16 frames.
        Step(16);
        Assert.True(player == null);
    }

    [Fact]
    public void BreakingPlatformBreaksOnAnyContactButAShot()
    {
        var crash = Obj("meteor sound", typeof(AudioSource)).GetComponent<AudioSource>();
        Obj("death sounds", typeof(AudioSource));
        GameObject platform = Obj("platform", typeof(BoxCollider2D), typeof(Rigidbody2D), typeof(Animator), typeof(death));
        // With destrucatable set, a bullet contact leaves the platform whole. Any other collider
        // disables its collider, freezes it, starts the destroy animation and plays the crash
        // sound.
        platform.GetComponent<death>().destrucatable = true;
        Step();
        platform.SendMessage("OnTriggerStay2D", Hit("bullet"));
        Assert.True(platform.GetComponent<Collider2D>().enabled);
        platform.SendMessage("OnTriggerStay2D", Hit());
        Assert.False(platform.GetComponent<Collider2D>().enabled);
        Assert.Equal(RigidbodyConstraints2D.FreezeAll, platform.GetComponent<Rigidbody2D>().constraints);
        Assert.True(platform.GetComponent<Animator>().GetBool("destroy") && crash.isPlaying);
        // The platform object is gone within 43 frames of breaking.
        Step(43);
        Assert.True(platform == null);
    }

    [Fact]
    public void ColliderRemoverTakesOnlyTheCollider()
    {
        GameObject remover = Obj("remover", typeof(destroyObjects));
        Collider2D rock = Hit();
        Step();
        // Only the entered collider is destroyed, while its GameObject stays.
        remover.SendMessage("OnTriggerEnter2D", rock);
        Step();
        Assert.True(rock == null);
        Assert.True(rock.gameObject);
    }

    [Fact]
    public void ProgressIsRaisedToTheLevelAndNeverLowered()
    {
        // Levels 3, 2 and 7 run in turn. The saved highestLevel becomes 3, stays 3 when the lower
        // level 2 starts, then rises to 7.
        foreach ((float level, float saved) in new[] { (3f, 3f), (2f, 3f), (7f, 7f) })
        {
            // Each pass uses a fresh levelManager that writes its levelNum after one frame.
            Obj("levelManager", typeof(levelManager)).GetComponent<levelManager>().levelNum = level;
            Step();
            Assert.Equal(saved, PlayerPrefs.GetFloat("highestLevel"));
        }
    }

    /// <summary>
    /// Builds a fadeout with delayFade 1 and next scene 1-2, and returns its Animator so tests can
    /// read the fade flag.
    /// </summary>
    static Animator Fade()
    {
        var fade = Obj("fade", typeof(Animator), typeof(fadeout)).GetComponent<fadeout>();
        fade.delayFade = 1;
        fade.nextScene = "1-2";
        return fade.GetComponent<Animator>();
    }

    [Fact]
    public void LevelFadesOnceTheBossIsGoneAndLoadsTheNextScene()
    {
        Build();
        GameObject bossObject = Obj("boss");
        Animator fade = Fade();
        // While the boss exists for 60 frames, no fade starts. After the boss is destroyed, the
        // flag is still false at 45 frames and set by 55, which brackets delayFade 1.
        Step(60);
        Object.Destroy(bossObject);
        Step(45);
        Assert.False(fade.GetBool("fade"));
        Step(10);
        Assert.True(fade.GetBool("fade"));
        // The scene load lands between 190 and 200 frames after the fade flag was seen.
        Step(190);
        Assert.Null(SceneManager.GetActiveScene().name);
        Step(10);
        Assert.Equal("1-2", SceneManager.GetActiveScene().name);
    }

    [Theory]
    [InlineData("f1", "Main menu")]
    [InlineData("f3", "1-2")]
    public void DebugKeysLoadScenesAndToggleGravity(string key, string scene)
    {
        var body = Build().GetComponent<Rigidbody2D>();
        Obj("boss");
        Fade();
        // The results fit F7 held with F8 toggling gravity between 0 and 1, and F8 alone changing
        // nothing.
        Press("f7", "f8");
        Assert.Equal(0, body.gravityScale);
        Press("f8");
        Press("f7", "f8");
        Assert.Equal(1, body.gravityScale);
        // F1 or F3 alone loads nothing. Held with F2, they load the main menu or the fade's next
        // scene, 1-2.
        Press(key);
        Assert.Null(SceneManager.GetActiveScene().name);
        Press("f2", key);
        Assert.Equal(scene, SceneManager.GetActiveScene().name);
    }

    /// <summary>
    /// Builds the click, musicPlayer and sfx-parented bulletSounds objects that the pause menu
    /// uses, then the gameController itself.
    /// </summary>
    static gameController PauseMenu()
    {
        Obj("click", typeof(AudioSource));
        Obj("musicPlayer", typeof(AudioSource), typeof(AudioSource));
        Obj("bulletSounds", typeof(AudioSource)).transform.parent = Obj("sfx").transform;
        var menu = Wired<gameController>("gameController");
        return menu;
    }

    [Fact]
    public void EscapePausesAndResumesAndRRestarts()
    {
        // Loading 1-4 first gives the R key a named scene to reload.
        SceneManager.LoadScene("1-4");
        Build();
        gameController menu = PauseMenu();
        // Escape pauses with timeScale 0, opens the menu with options closed and plays the click.
        Press("escape");
        Assert.Equal(0, Time.timeScale);
        Assert.True(menu.menu.activeSelf && !menu.options.activeSelf);
        Assert.True(GameObject.Find("click").GetComponent<AudioSource>().isPlaying);
        menu.ShowControl2Panel();
        Assert.True(menu.controls2.activeSelf && !menu.controls1.activeSelf && !menu.optionsMain.activeSelf);
        menu.ShowOptionsPanel();
        Assert.True(menu.optionsMain.activeSelf && !menu.controls2.activeSelf);
        // Escape again resumes the game and resets the menu to its main panel.
        Press("escape");
        Assert.Equal(1, Time.timeScale);
        Assert.True(!menu.menu.activeSelf && menu.mainPanel.activeSelf);
        Press("r");
        // The reload destroys the menu object and leaves the active scene as 1-4.
        Assert.True(menu == null);
        Assert.Equal("1-4", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void SceneRestartsAfterThePlayerIsGone()
    {
        GameObject player = Build();
        gameController menu = PauseMenu();
        Step();
        Object.Destroy(player);
        // The restart comes between 38 and 44 frames after the player is destroyed.
        Step(38);
        Assert.True(menu);
        Step(6);
        Assert.True(menu == null);
    }

    [Fact]
    public void VolumeSlidersSaveAndApplyAndMainMenuLoads()
    {
        // A saved sound volume of 0.6 reaches the sources under sfx at start.
        PlayerPrefs.SetFloat("soundVolume", 0.6f);
        gameController menu = PauseMenu();
        Step();
        Assert.Equal(0.6f, GameObject.Find("bulletSounds").GetComponent<AudioSource>().volume);
        menu.musicSlider.value = 0.3f;
        menu.changeMusicVolume();
        menu.sfxSlider.value = 0.4f;
        // changeSFXVolume also plays bulletSounds as a preview at the new volume.
        menu.changeSFXVolume();
        Assert.Equal(0.3f, PlayerPrefs.GetFloat("musicVolume"));
        Assert.All(GameObject.Find("musicPlayer").GetComponents<AudioSource>(), s => Assert.Equal(0.3f, s.volume));
        Assert.Equal(0.4f, PlayerPrefs.GetFloat("soundVolume"));
        var sample = GameObject.Find("bulletSounds").GetComponent<AudioSource>();
        Assert.True(sample.volume == 0.4f && sample.isPlaying);
        menu.mainMenu();
        Assert.Equal("Main menu", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void MusicPlaysItsTracksInTurnAcrossScenesAndLeavesInTheMainMenu()
    {
        // With two tracks, the second plays first, and the first starts once the second stops.
        GameObject player = Obj("music", typeof(AudioSource), typeof(AudioSource), typeof(music));
        var tracks = player.GetComponents<AudioSource>();
        Step();
        Assert.True(tracks[1].isPlaying && !tracks[0].isPlaying);
        tracks[1].Stop();
        Step();
        Assert.True(tracks[0].isPlaying);

        SceneManager.LoadScene("1-2");
        // A second music object in the next scene is destroyed, while the first, carried across
        // the load, stays.
        GameObject copy = Obj("music", typeof(AudioSource), typeof(music));
        Step();
        Assert.True(copy == null);
        Assert.True(player);
        // Loading the main menu removes the carried music object.
        SceneManager.LoadScene("Main menu");
        Step();
        Assert.True(player == null);
    }
}
