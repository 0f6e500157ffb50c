using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/* This script controls a menu that appears when the game is paused. This menu has options which allow 
 * the user to toggle either music or sound. This same script is also used as the main menu.*/
public class gameController : MonoBehaviour
{
    private GameObject obj;
    private bool sceneActive;
    private bool paused;
    public GameObject mainPanel;
    public GameObject menu;
    public GameObject options;
    public GameObject optionsMain;
    public GameObject controls;
    public GameObject controls1;
    public GameObject controls2;
    public Slider musicSlider;
    public Slider sfxSlider;
    private GameObject musicPlayer;
    private GameObject sfx;
    private AudioSource onPauseSFX;

    /// <summary>
    /// Time.timeScale persists across scene loads, so it is reset to 1 here in case the previous
    /// scene was left paused through the pause menu.
    /// </summary>
    void Awake()
    {
        Time.timeScale = 1;
        // Requires objects named "click", "musicPlayer" and "sfx" in the scene; a missing "click"
        // object throws here before the panels are set up.
        onPauseSFX = GameObject.Find("click").GetComponent<AudioSource>();
        menu.SetActive(false);

        mainPanel.SetActive(true);
        options.SetActive(false);
        musicPlayer = GameObject.Find("musicPlayer"); /* music player */
        sfx = GameObject.Find("sfx"); /* sfx player */

        /* checks if player prefs not set, sets music value to 1 if so */
        if (!PlayerPrefs.HasKey("musicVolume"))
        {
            PlayerPrefs.SetFloat("musicVolume", 1.0f);
        }
        /* else gets the slider value from the players preferences */
        else 
        {
            // On first run the keys are only created with 1.0, and the sliders and sources keep
            // whatever values the scene gave them.
            musicSlider.value = PlayerPrefs.GetFloat("musicVolume");
            AudioSource[] music = musicPlayer.GetComponents<AudioSource>(); /* get all audio sources in music*/
            foreach (AudioSource sound in music)
            {
                sound.volume = PlayerPrefs.GetFloat("musicVolume"); /* set to volume*/
            }
        }
        /* same as above except for value of sound */
        if (!PlayerPrefs.HasKey("soundVolume"))
        {
            PlayerPrefs.SetFloat("soundVolume", 1.0f);
        }
        else
        {
            sfxSlider.value = PlayerPrefs.GetFloat("soundVolume");
            // Walks the children of "sfx", as changeSFXVolume does.
            foreach (Transform child in sfx.transform)
            {
                AudioSource[] sound = child.GetComponents<AudioSource>(); /* gets all the sound affects*/
                foreach (AudioSource s in sound)
                {
                    s.volume = PlayerPrefs.GetFloat("soundVolume"); /* sets to preference */
                }
            }
        }
    }

    void Start()
    {
        sceneActive = true; /* checks whether sfx should play or not */
    }

    // Update is called once per frame
    void Update()
    {
        hardRestartGame(); /* sometimes the game crashes so this lets you restart manually */
        pauseGame(); /* controls the pausing functionality */
        // Finding the player by name every frame means renaming or destroying the
        // "PlayerCharacter" object triggers a restart.
        obj = GameObject.Find("PlayerCharacter"); /* if player has no lives left it restarts the scene after a set amount of time */
        if (obj == null)
        {
            // Invoke is queued again on every frame the player is missing, so several restarts are
            // scheduled before the first load runs.
            Invoke("restart", 0.8f);
        }
    }
    /* restarts the scene */
    private void hardRestartGame()
    {
        if (Input.GetKeyDown("r"))
        {
            SceneManager.LoadScene(SceneManager.GetActiveScene().name);
        }

    }

    /* restarts scene after player death */
    private void restart()
    {
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
    }

    /* sets all the necessary components to the right atributes to correctly display menu when paused */
    private void pauseGame()
    {

        /* sets timescale to 0, sets the menu overlaid on the screen to display, sets paused accordingly and plays sound  */
        if (Input.GetKeyDown(KeyCode.Escape) && !paused)
        {
            // Time.timeScale 0 also makes Time.deltaTime 0, which bulletSpawn and gunAndArm check
            // to stop firing and aiming while paused.
            Time.timeScale = 0;
            paused = true;
            Debug.Log("paused");
            menu.SetActive(true);
            options.SetActive(false);
            optionsMain.SetActive(false);
            controls.SetActive(false);
            controls1.SetActive(false);
            controls2.SetActive(false);
            // The click sound still plays while paused because timeScale does not stop AudioSource
            // playback.
            onPauseSFX.Play();
        }
        /* sets timescale to 1, sets the menu overlaid on the screen to hide, sets paused accordingly and plays sound  */
        else if (Input.GetKeyDown(KeyCode.Escape) && paused)
        {
            Time.timeScale = 1;
            paused = false;
            menu.SetActive(false);
            options.SetActive(false);
            optionsMain.SetActive(false);
            mainPanel.SetActive(true);
            controls.SetActive(false);
            controls1.SetActive(false);
            controls2.SetActive(false);
            Debug.Log("unpaused");
            onPauseSFX.Play();
        }
    }

    /* shows the main options panel, hides the rest */
    public void ShowOptionsPanel()
    {
        mainPanel.SetActive(false);
        options.SetActive(true);
        optionsMain.SetActive(true);
        controls.SetActive(false);
        controls1.SetActive(false);
        controls2.SetActive(false);
    }

    /* shows the control1 panel, hides the rest */
    public void ShowControl1Panel()
    {
        mainPanel.SetActive(false);
        options.SetActive(true);
        optionsMain.SetActive(false);
        controls.SetActive(true);
        controls1.SetActive(true);
        controls2.SetActive(false);
    }

    /* shows the control2 panel, hides the rest */
    public void ShowControl2Panel()
    {
        mainPanel.SetActive(false);
        options.SetActive(true);
        optionsMain.SetActive(false);
        controls.SetActive(true);
        controls1.SetActive(false);
        controls2.SetActive(true);
    }

    /* shows the main panel after initially showing different things, hides the rest */
    public void ShowMainPanel()
    {
        mainPanel.SetActive(true);
        options.SetActive(false);
        optionsMain.SetActive(false);
        controls.SetActive(false);
        controls1.SetActive(false);
        controls2.SetActive(false);
    }

    /* This function is almost purely used in the main menu. It activates the options buttons for the main menu when pressed  */
    public void pause()
    {
        // Unlike the Escape path, this leaves mainPanel and options both active.
        Time.timeScale = 0;
        paused = true;
        Debug.Log("paused");
        menu.SetActive(true);
        mainPanel.SetActive(true);
        options.SetActive(true);
        optionsMain.SetActive(false);
        controls.SetActive(false);
        controls1.SetActive(false);
        controls2.SetActive(false);
    }

    /* This function is almost purely used in the main menu. It deactivates the options menu when carried out  */
    public void unpause()
    {
        Time.timeScale = 1;
        paused = false;
        menu.SetActive(false);
        options.SetActive(false);
        optionsMain.SetActive(false);
        mainPanel.SetActive(true);
        controls.SetActive(false);
        controls1.SetActive(false);
        controls2.SetActive(false);
    }

    /* Loads main menu */
    public void mainMenu()
    {
        SceneManager.LoadScene("Main menu");
    }

    /* changes the music volume and sets the value to the players preference */
    public void changeMusicVolume()
    {
        PlayerPrefs.SetFloat("musicVolume", musicSlider.value); /* set preference */
        AudioSource[] music = musicPlayer.GetComponents<AudioSource>(); /* get all music sounds */
        foreach (AudioSource sound in music)
        {
            sound.volume = musicSlider.value; /* set all sounds in music player to the volume prefrence */
        }

    }

    /* changes the playerss slider preference, changes the sounds volume and plays a bullet sound as a sample*/
    public void changeSFXVolume()
    {

        // The saved preference is written before the loop, and each source reads it back, so all
        // sources get the slider value.
        PlayerPrefs.SetFloat("soundVolume", sfxSlider.value); /* set preference */
        foreach (Transform child in sfx.transform) /* for child in SFX */
        {
            AudioSource[] sound = child.GetComponents<AudioSource>(); /* gets all the sound clips in the SFX */
            foreach (AudioSource s in sound)
            {
                s.volume = PlayerPrefs.GetFloat("soundVolume"); /* assign preference */
            }
            /* if scene is running sound effects, play a sample sound */
            if (child.name == "bulletSounds" && sceneActive) { 
                // Plays only the first AudioSource on "bulletSounds"; bulletSpawn picks among all
                // of them.
                child.GetComponent<AudioSource>().Play();
            }
        }
    }


}
