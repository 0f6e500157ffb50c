/*
 * Tests the main menu (menuButtons), level locks (levelCheck), the controls picture
 * (levelCheckControls), menu music (soundOptionsMenu), fade animation events (fadeInMainMenu),
 * cutscene skipping and panels (cutscene, cutscenes) and the credits roll (credits). The MainMenu
 * helper builds the menu music player and the click sound before wiring menuButtons. Scene loads
 * caused by buttons, keys or events are checked through the active scene name. Saved settings are
 * checked through PlayerPrefs.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using static Level;

// Main menu, level locks, controls picture, menu music, fade events, cutscenes and credits.
public class MenuTests : SceneTest
{
    /// <summary>
    /// The click source sits under sfx, so that sfx volume settings reach it, as the start-volume
    /// test checks.
    /// </summary>
    static menuButtons MainMenu()
    {
        Obj("menumusicPlayer", typeof(AudioSource));
        Obj("click", typeof(AudioSource)).transform.parent = Obj("sfx").transform;
        return Wired<menuButtons>("menuButtons");
    }

    [Fact]
    public void MenuPanelsShowOneAtATime()
    {
        menuButtons menu = MainMenu();
        Step();
        // Each Show or goto call activates its panel and deactivates the siblings listed in the
        // asserts. ShowLevelPanel opens the red level set first.
        menu.ShowLevelPanel();
        Assert.True(menu.LevelSelectPanel.activeSelf && menu.redLevels.activeSelf && !menu.MenuPanel.activeSelf && !menu.title.activeSelf);
        menu.gotoYellowLevels();
        Assert.True(menu.yellowLevels.activeSelf && !menu.redLevels.activeSelf && !menu.blueLevels.activeSelf);
        menu.ShowHelpPanel2();
        Assert.True(menu.options.activeSelf && menu.optionsPanelHelp2.activeSelf && !menu.LevelSelectPanel.activeSelf);
        menu.ShowOptionsPanel();
        Assert.True(menu.optionsPanelMain.activeSelf && !menu.optionsPanelHelp2.activeSelf && !menu.optionsPanelHelp1.activeSelf);
        menu.ShowMenuPanel();
        Assert.True(menu.MenuPanel.activeSelf && menu.title.activeSelf && !menu.options.activeSelf);
    }

    [Fact]
    public void MenuVolumesAreSavedAndAppliedWithAPreview()
    {
        // Only the music volume is saved here. With no sound volume saved, it reads 0.5 after
        // start.
        PlayerPrefs.SetFloat("musicVolume", 0.2f);
        menuButtons menu = MainMenu();
        var music = GameObject.Find("menumusicPlayer").GetComponent<AudioSource>();
        var click = GameObject.Find("click").GetComponent<AudioSource>();
        Step();
        Assert.True(menu.musicSlider.value == 0.2f && music.volume == 0.2f);
        Assert.Equal(0.5f, PlayerPrefs.GetFloat("soundVolume"));
        menu.musicSlider.value = 0.9f;
        menu.changeMusicVolume();
        Assert.True(PlayerPrefs.GetFloat("musicVolume") == 0.9f && music.volume == 0.9f);
        menu.sfxSlider.value = 0.7f;
        // The SFX change also plays the click as a preview at 0.7.
        menu.changeSFXVolume();
        Assert.True(PlayerPrefs.GetFloat("soundVolume") == 0.7f && click.volume == 0.7f && click.isPlaying);
    }

    [Fact]
    public void SavedSoundVolumeReachesTheSfxSourcesAtStart()
    {
        PlayerPrefs.SetFloat("soundVolume", 0.3f);
        MainMenu();
        Step();
        Assert.Equal(0.3f, GameObject.Find("click").GetComponent<AudioSource>().volume);
    }

    [Fact]
    public void MenuButtonsFadeQuitAndLoadScenes()
    {
        menuButtons menu = MainMenu();
        bool quit = false;
        System.Action quitting = () => quit = true;
        // QuitGame is detected through Application.quitting. The handler is removed before
        // asserting so it cannot outlive this test.
        Application.quitting += quitting;
        menu.QuitGame();
        Application.quitting -= quitting;
        Assert.True(quit);
        // The three fade calls set three distinct flags on menu.fade.
        menu.fadeOut();
        menu.fadeOut_start();
        menu.loadCredits();
        Assert.True(menu.fade.GetBool("fade") && menu.fade.GetBool("startFade") && menu.fade.GetBool("creditsFade"));

        menu.startGame();
        Assert.Equal("cutscene1", SceneManager.GetActiveScene().name);
        menu.loadScene1_5();
        Assert.Equal("1-5", SceneManager.GetActiveScene().name);
        // loadScene takes its scene name from the selected UI object, which is named 2-3 here.
        EventSystem.current = Obj("EventSystem", typeof(EventSystem)).GetComponent<EventSystem>();
        EventSystem.current.SetSelectedGameObject(Obj("2-3"));
        menu.loadScene();
        Assert.Equal("2-3", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void LevelButtonsOpenUpToTheSavedLevelAndKeysResetOrUnlock()
    {
        var click = Obj("click", typeof(AudioSource)).GetComponent<AudioSource>();
        var hover = Obj("hover", typeof(AudioSource)).GetComponent<AudioSource>();
        // With highest level 4, the level 4 button is open and level 5 is locked. A locked button
        // plays neither the click nor the hover sound.
        PlayerPrefs.SetFloat("highestLevel", 4);
        var open = Obj("1-4", typeof(Button), typeof(levelCheck)).GetComponent<levelCheck>();
        var locked = Obj("1-5", typeof(Button), typeof(levelCheck)).GetComponent<levelCheck>();
        open.levelNum = 4;
        locked.levelNum = 5;
        Step();
        Assert.True(open.GetComponent<Button>().interactable);
        Assert.False(locked.GetComponent<Button>().interactable);
        locked.playClick();
        locked.playHover();
        Assert.False(click.isPlaying || hover.isPlaying);
        open.playHover();
        Assert.True(hover.isPlaying);

        // F12 alone resets progress to 0 and relocks level 4. F11 held with F12 unlocks even level
        // 5.
        Press("f12");
        Assert.Equal(0, PlayerPrefs.GetFloat("highestLevel"));
        Assert.False(open.GetComponent<Button>().interactable);
        Press("f11", "f12");
        Assert.True(locked.GetComponent<Button>().interactable);
    }

    [Fact]
    public void ControlsPictureHeightFollowsProgress()
    {
        var picture = Obj("controls", typeof(levelCheckControls)).GetComponent<levelCheckControls>();
        picture.transform.parent = Obj("canvas").transform;
        picture.transform.parent.position = new Vector3(5, 0);
        (picture.begin, picture.mid, picture.end) = (1, 2, 3);
        // Saved levels 9, 17 and 18 put the picture at begin, mid and end heights 1, 2 and 3. So
        // 17 still counts as mid and 18 reaches end, with local x 0 even though the parent sits at
        // x 5.
        foreach ((float level, float y) in new[] { (9f, 1f), (17f, 2f), (18f, 3f) })
        {
            PlayerPrefs.SetFloat("highestLevel", level);
            Step();
            Assert.Equal(new Vector3(0, y), picture.transform.localPosition);
        }
    }

    [Fact]
    public void MenuMusicIsKeptOnceAndItsSliderSetsTheVolume()
    {
        // The slider sets every track source under menuMusic. After loading 1-1, a second
        // menuMusic is destroyed while the first and its tracks survive.
        var options = Wired<soundOptionsMenu>("menuMusic");
        var tracks = Obj("tracks", typeof(AudioSource), typeof(AudioSource));
        tracks.transform.parent = options.transform;
        Step();
        options.musicSlider.value = 0.25f;
        options.onSliderChange();
        Assert.All(tracks.GetComponents<AudioSource>(), s => Assert.Equal(0.25f, s.volume));

        SceneManager.LoadScene("1-1");
        var copy = Obj("menuMusic", typeof(soundOptionsMenu));
        Step();
        Assert.True(options && tracks);
        Assert.True(copy == null);
    }

    [Theory]
    [InlineData("fadeOut_start", "cutscene1")]
    [InlineData("fadeOut_FirstLevel", "1-1")]
    [InlineData("fadeOut_credits", "credits")]
    [InlineData("fadeOut_LoadScene", "1-6")]
    public void FadeEventsLoadTheirScenes(string animationEvent, string scene)
    {
        // fadeOut_LoadScene takes the selected object's name, 1-6, as the scene to load, while
        // each other event has a fixed scene.
        EventSystem.current = Obj("EventSystem", typeof(EventSystem)).GetComponent<EventSystem>();
        EventSystem.current.SetSelectedGameObject(Obj("1-6"));
        GameObject fade = Obj("fade", typeof(Animator), typeof(fadeInMainMenu));
        Step();
        fade.SendMessage(animationEvent);
        Assert.Equal(scene, SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void MainMenuFadeEventLandsInTheMainMenuWithoutTheLevelMusic()
    {
        GameObject levelMusic = Obj("music", typeof(AudioSource), typeof(music));
        GameObject fade = Obj("fade", typeof(Animator), typeof(fadeInMainMenu));
        Step();
        // fadeOut_menu also removes the level music object.
        fade.SendMessage("fadeOut_menu");
        Step();
        Assert.Equal("Main menu", SceneManager.GetActiveScene().name);
        Assert.True(levelMusic == null);
    }

    [Theory]
    [InlineData("cutscene1", "firstLevel")]
    [InlineData("cutscene2", "creditsFade")]
    [InlineData("credits", "mainMenuFade")]
    public void EscapeSkipsTheCutscene(string scene, string trigger)
    {
        SceneManager.LoadScene(scene);
        // Escape sets the scene's skip trigger on its fade Animator, and the cutscene music takes
        // the saved music volume of 0.6.
        PlayerPrefs.SetFloat("musicVolume", 0.6f);
        var music = Obj("cutsceneMusic", typeof(AudioSource)).GetComponent<AudioSource>();
        var skip = Wired<cutscene>("cutscene");
        Press("escape");
        Assert.True(skip.fade.GetBool(trigger));
        Assert.Equal(0.6f, music.volume);
    }

    [Fact]
    public void CutscenePanelsMoveOnPerRestingClickAndTheLastFiresTheNextScene()
    {
        Obj("cutsceneMusic", typeof(AudioSource));
        var click = Obj("click", typeof(AudioSource)).GetComponent<AudioSource>();
        var panels = Wired<cutscenes>("panels");
        // With numClicks 2, the next-panel hint shows until a click, which plays the click sound
        // and hides the hint. The second click moves the panels up to y 10 and the hint returns. A
        // final click sets the fade trigger named by nextScene without moving the panels further.
        panels.numClicks = 2;
        panels.nextScene = "firstLevel";
        Step();
        Assert.True(panels.nPanel.activeSelf);
        Press("mouse0");
        Assert.True(click.isPlaying);
        Step();
        Assert.False(panels.nPanel.activeSelf);
        Press("mouse0");
        // StepUntil waits up to 60 frames for the slide to settle at exactly 10.
        Assert.True(StepUntil(() => panels.transform.position.y == 10, 60));
        Step();
        Assert.True(panels.nPanel.activeSelf);
        Press("mouse0");
        Assert.Equal(10, panels.transform.position.y);
        Assert.True(panels.fade.GetBool("firstLevel"));
    }

    [Fact]
    public void CreditsScrollToTheEndThenFadeToTheMenu()
    {
        var roll = Wired<credits>("credits");
        // The credits reach y 13.5 and set mainMenuFade between 60 and 70 frames, and the cursor
        // stays hidden during the roll.
        Step(60);
        Assert.False(roll.fade.GetBool("mainMenuFade"));
        Step(10);
        Assert.Equal(13.5f, roll.transform.position.y);
        Assert.True(roll.fade.GetBool("mainMenuFade"));
        Assert.False(Cursor.visible);
    }
}
