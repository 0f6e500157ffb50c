/*
 * Provides scene-loading methods that each load a fixed scene, except fadeOut_LoadScene. That one
 * loads the scene named after the UI object the EventSystem currently has selected.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;
public class fadeInMainMenu : MonoBehaviour
{
    Animator anim;
    // Start is called before the first frame update
    void Start()
    {
        anim = GetComponent<Animator>();
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    void fadeOut_LoadScene()
    {
        // The selected object's name must match a scene name exactly for this load to work.
        SceneManager.LoadScene(EventSystem.current.currentSelectedGameObject.name);
    }

    void fadeOut_start()
    {
        SceneManager.LoadScene("cutscene1");
    }

    void fadeOut_FirstLevel()
    {
        SceneManager.LoadScene("1-1");
    }

    void fadeOut_credits()
    {
        SceneManager.LoadScene("credits");
    }

    void fadeOut_menu()
    {
        SceneManager.LoadScene("Main menu");
    }

}
