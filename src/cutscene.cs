/*
 * Sets the cutscene music volume from saved settings and lets Escape skip ahead by firing a fade
 * trigger chosen by scene name.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class cutscene : MonoBehaviour
{
    public string nextScene;
    public Animator fade;
    // Start is called before the first frame update
    void Start()
    {
        // GetFloat returns 0 when musicVolume was never saved, which mutes the music.
        GameObject.Find("cutsceneMusic").GetComponent<AudioSource>().volume = PlayerPrefs.GetFloat("musicVolume");
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            // cutscene1 skips to the first level, cutscene2 to the credits and any other scene to
            // the main menu.
            if (SceneManager.GetActiveScene().name == "cutscene1")
            {
                fade.SetTrigger("firstLevel");
            }
            else if (SceneManager.GetActiveScene().name == "cutscene2")
            {
                fade.SetTrigger("creditsFade");
            }
            else
            {
                fade.SetTrigger("mainMenuFade");
            }
        }
    }
}
