/*
 * Ends a level once no "boss" object exists by fading the screen and then loading nextScene, which
 * defaults to the main menu. Held-key shortcuts also skip the level, return to the menu or toggle
 * player gravity.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class fadeout : MonoBehaviour
{
    GameObject boss;
    public float delayFade;
    public float delayNextLevel;
    public string nextScene = "Main menu";
    Animator anim;
    bool run;
    Rigidbody2D player;
    void Start()
    {
        anim = GetComponent<Animator>();
        player = GameObject.Find("PlayerCharacter").GetComponent<Rigidbody2D>();
    }
    void Update()
    {

        // The boss is looked up every frame, so a scene with no boss object starts the fade right
        // away.
        boss = GameObject.Find("boss");

        if (boss ==null)
        {
            // Schedules the fade again on each frame the boss is absent. The first call runs
            // delayFade seconds after the boss vanished, and its gotoScene loads the scene 4
            // seconds later.
            Invoke("fadeoutScreen", delayFade);
        }

        if (Input.GetKeyDown(KeyCode.F3) && Input.GetKey(KeyCode.F2))
        {
            SceneManager.LoadScene(nextScene);
        }

        if (Input.GetKeyDown(KeyCode.F1) && Input.GetKey(KeyCode.F2))
        {
            SceneManager.LoadScene("Main menu");
        }

        if(Input.GetKeyDown(KeyCode.F8) && Input.GetKey(KeyCode.F7))
        {
            // Any gravity other than 1, including 0, becomes 1, and only exactly 1 becomes 0.
            if(player.gravityScale == 1)
            {
                player.gravityScale = 0;
            }
            else
            {
                player.gravityScale = 1;
            }
        }
    }

    void fadeoutScreen()
    {
        anim.SetBool("fade", true);

        Invoke("gotoScene", 4f);
    }

    void gotoScene()
    {
        SceneManager.LoadScene(nextScene);
    }
}
