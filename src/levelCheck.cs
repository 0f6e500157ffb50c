/*
 * Makes a level-select button usable when its levelNum is at most the saved highestLevel,
 * re-checking each frame. Click and hover sounds play only while the button is usable.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class levelCheck : MonoBehaviour
{
    public float levelNum;
    AudioSource click;
    AudioSource hover;
    Button button;
    void Awake()
    {
        click = GameObject.Find("click").GetComponent<AudioSource>();
        hover = GameObject.Find("hover").GetComponent<AudioSource>();
        button = GetComponent<Button>();

        if (!PlayerPrefs.HasKey("highestLevel"))
        {
            // With no saved progress, only levels numbered 0 or lower unlock.
            PlayerPrefs.SetFloat("highestLevel", 0);
        }

        if (levelNum <= PlayerPrefs.GetFloat("highestLevel"))
            button.interactable = true;
        else
            button.interactable = false;
        Debug.Log(PlayerPrefs.GetFloat("highestLevel"));
        Debug.Log(button.interactable);
    }

    // Update is called once per frame
    void Update()
    {
        // F12 alone resets progress to 0. Holding F12 with F11 sets it to 25, and because that
        // check comes later, the same frame ends at 25.
        if (Input.GetKeyDown(KeyCode.F12))
        {
            PlayerPrefs.SetFloat("highestLevel", 0);
        }

        if (Input.GetKey(KeyCode.F12) && Input.GetKey(KeyCode.F11))
        {
            PlayerPrefs.SetFloat("highestLevel", 25);
        }


        // Re-evaluated each frame so that changes made by the keys above show at once.
        if (levelNum <= PlayerPrefs.GetFloat("highestLevel"))
            button.interactable = true;
        else
            button.interactable = false;
    }

    public void playClick()
    {
        if(button.interactable == true)
            click.Play();
    }
    
    public void playHover()
    {
        if(button.interactable == true)
            hover.Play();
    }
    
}
