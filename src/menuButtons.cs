/*
 * Runs the main menu through public methods for UI events that switch active panels, save and
 * apply volume, and load scenes or fire fade triggers. Awake resets the cursor, time scale and
 * panel layout. Start restores saved volumes to the sliders and audio sources. Music volume goes
 * to every AudioSource on menumusicPlayer, and sound volume goes to those on the direct children
 * of sfx.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class menuButtons : MonoBehaviour
{
    public GameObject MenuPanel, LevelSelectPanel, redLevels, blueLevels, yellowLevels, title, options, optionsPanelMain, optionsPanelControls, optionsPanelHelp1, optionsPanelHelp2;
    public Slider musicSlider, sfxSlider;
    public Animator fade;
    GameObject musicPlayer;
    GameObject sfx;
    bool sceneActive;
    void Awake()
    {
        Cursor.visible = true;
        // timeScale persists across scene loads, so this undoes any pause left by an earlier
        // scene.
        Time.timeScale = 1;
        title.SetActive(true);
        MenuPanel.SetActive(true);
        LevelSelectPanel.SetActive(false);
        options.SetActive(false);
    }
    // Start is called before the first frame update
    void Start()
    {
        musicPlayer = GameObject.Find("menumusicPlayer");
        sfx = GameObject.Find("sfx");

        // On first run the default 0.5 is saved, but neither slider nor sources change until the
        // next Start or slider change.
        if (!PlayerPrefs.HasKey("musicVolume"))
        {
            PlayerPrefs.SetFloat("musicVolume", .5f);
        }
        else
        {
            // Setting Slider.value raises onValueChanged when the value differs, so any handler
            // wired to the slider runs here.
            musicSlider.value = PlayerPrefs.GetFloat("musicVolume");
            foreach (AudioSource item in musicPlayer.GetComponents<AudioSource>())
            {
                Debug.Log("hi");
                item.volume =  PlayerPrefs.GetFloat("musicVolume");
            }
        }

        if(!PlayerPrefs.HasKey("soundVolume"))
        {
            PlayerPrefs.SetFloat("soundVolume", .5f);
        }
        else
        {
            sfxSlider.value = PlayerPrefs.GetFloat("soundVolume");
            // Start applies sound volume to the children of "sfx", as changeSFXVolume does.
            foreach (Transform child in sfx.transform)
            {
                foreach (AudioSource item in child.GetComponents<AudioSource>())
                {
                    item.volume = PlayerPrefs.GetFloat("soundVolume");
                }
            }
        }
        // Until this flag is set, changeSFXVolume applies volume without playing sounds, so slider
        // updates made during Start stay silent.
        sceneActive = true;
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void ShowLevelPanel()
    {
        MenuPanel.SetActive(false);
        title.SetActive(false);
        LevelSelectPanel.SetActive(true);
        options.SetActive(false);
        // Level select always opens on the red group.
        redLevels.SetActive(true);
        blueLevels.SetActive(false);
        yellowLevels.SetActive(false);
    }

    public void ShowMenuPanel()
    {
        MenuPanel.SetActive(true);
        title.SetActive(true);
        LevelSelectPanel.SetActive(false);
        options.SetActive(false);
    }

    public void ShowOptionsPanel()
    {
        MenuPanel.SetActive(false);
        title.SetActive(false);
        LevelSelectPanel.SetActive(false);
        options.SetActive(true);
        optionsPanelMain.SetActive(true);
        optionsPanelControls.SetActive(false);
        optionsPanelHelp1.SetActive(false);
        optionsPanelHelp2.SetActive(false);
    }

        public void ShowHelpPanel1()
        {
            MenuPanel.SetActive(false);
            title.SetActive(false);
            LevelSelectPanel.SetActive(false);
            options.SetActive(true);
            // Both help pages show the controls panel together with one help page and hide the
            // main options page.
            optionsPanelControls.SetActive(true);
            optionsPanelMain.SetActive(false);
            optionsPanelHelp1.SetActive(true);
            optionsPanelHelp2.SetActive(false);
        }

        public void ShowHelpPanel2()
        {
            MenuPanel.SetActive(false);
            title.SetActive(false);
            LevelSelectPanel.SetActive(false);
            options.SetActive(true);
            optionsPanelControls.SetActive(true);
            optionsPanelMain.SetActive(false);
            optionsPanelHelp1.SetActive(false);
            optionsPanelHelp2.SetActive(true);
        }

    public void changeMusicVolume()
    {
        PlayerPrefs.SetFloat("musicVolume", musicSlider.value);

        // Music sources are not restarted, as SFX sources are; only their volume changes.
        foreach (AudioSource item in musicPlayer.GetComponents<AudioSource>())
        {
            item.volume = musicSlider.value;
        }
    }

    public void changeSFXVolume()
    {
        PlayerPrefs.SetFloat("soundVolume", sfxSlider.value);
        // Enumerating a Transform covers direct children only, so sources nested deeper keep their
        // volume.
        foreach (Transform child in sfx.transform)
        {
            Debug.Log(child.name);
            foreach (AudioSource item in child.GetComponents<AudioSource>())
            {
                item.volume = PlayerPrefs.GetFloat("soundVolume");
                if(sceneActive == true)
                {
                    // Plays each effect at the new volume as a preview.
                    item.Play();
                }
            }
        }
    }

    public void startGame()
    {
        SceneManager.LoadScene("cutscene1");
    }

    public void QuitGame()
    {
        Application.Quit();
    }

    public void fadeOut()
    {
        fade.SetTrigger("fade");
    }

    public void fadeOut_start()
    {
        fade.SetTrigger("startFade");
    }

    public void loadCredits()
    {
        fade.SetTrigger("creditsFade");
    }

    public void loadScene1_3()
    {
        SceneManager.LoadScene("1-3");
    }

    public void loadScene1_4()
    {
        SceneManager.LoadScene("1-4");
    }

    public void loadScene1_5()
    {
        SceneManager.LoadScene("1-5");
    }

    public void loadScene1_6()
    {
        SceneManager.LoadScene("1-6");
    }

    public void loadScene1_7()
    {
        SceneManager.LoadScene("1-7");
    }

    public void loadScene()
    {
        // Loads the scene named after the selected UI object, so button names must match scene
        // names.
        SceneManager.LoadScene(EventSystem.current.currentSelectedGameObject.name);
    }

    public void gotoBlueLevels()
    {
        // The three level groups are exclusive: each goto method shows one group and hides the
        // other two.
        redLevels.SetActive(false);
        blueLevels.SetActive(true);
        yellowLevels.SetActive(false);
    }

    public void gotoRedLevels()
    {
        redLevels.SetActive(true);
        blueLevels.SetActive(false);
        yellowLevels.SetActive(false);
    }
    
    public void gotoYellowLevels()
    {
        redLevels.SetActive(false);
        blueLevels.SetActive(false);
        yellowLevels.SetActive(true);
    }
}
