using UnityEngine.SceneManagement;
using UnityEngine;

/* singleton instance that controls main menu and continues music throughout until we complete the game */
public class music : MonoBehaviour
{
    AudioSource[] _audioSource;
    private int index, highNum, prevIndex;
    private bool playing;
    public GameObject musicPlayer;
    /* get instance and implement singleton */
    public static music Instance { get { 
        return instance;  
    } } 
    private static music instance;

    void Awake()
    {
        // The first instance survives scene loads, so a copy placed in the next scene destroys
        // itself here and the music is not restarted.
        if(instance != null && instance != this)
        {
            Destroy(this.gameObject); /* immediately destroy instance if another instance is already running */
        }
        else
        {
            instance = this; 
            _audioSource = this.GetComponents<AudioSource>(); /* get all available audiosources */
            highNum = _audioSource.Length; /* get number of audio sources */
            index = 0; /* set index to 0 to play from beginning */
            prevIndex = 0;
            DontDestroyOnLoad(this.gameObject); /*keep this gameobject and it's childerns through scene transitions */
        }
    }
    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        /* destroys itself if the scene is the main menu or the final cutscene */
        if(SceneManager.GetActiveScene().name == "Main menu" || SceneManager.GetActiveScene().name == "cutscene2")
        {
            // Destroying the object clears the singleton, so a new music object in a later scene
            // can take over.
            Destroy(this.gameObject);
        }

        /* continues to switch between audio sources as long as there is more to play */
        if (!_audioSource[index].isPlaying && Application.isFocused)
        {
            if(index < highNum - 1)
            {
                index++; /* gets next source */
            }
            else
            {
                // Wraps to the first source, so with 3 sources the order runs 0, 1, 2, 0.
                index = 0; /* resets to beginning of list */
            }
            _audioSource[index].Play(); /* plays the next source */
        }
    }
}
