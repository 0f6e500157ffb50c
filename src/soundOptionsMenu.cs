using UnityEngine.SceneManagement;
using UnityEngine;
using UnityEngine.UI;

/* This singleton instance removes the necessity to constantly reinstantiate the main menu elements everytime it is created
 * It also removes the need to have to compile slider values multiple times and reinstantiate shit over and over.*/
public class soundOptionsMenu : MonoBehaviour
{
    AudioSource[] _audioSource;
    int highNum;
    bool playing;
    public Slider musicSlider;
    float musicVolume;

    /* get instance, implement singleton */
    public static soundOptionsMenu Instance
    {
        get
        {
            return instance;
        }
    }
    private static soundOptionsMenu instance;

    void Awake()
    {
        if (instance != null && instance != this)
        {
            Destroy(this.gameObject);
        }
        else
        {
            instance = this;
            // Reads the slider once at Awake; the volume is not applied to the sources until
            // onSliderChange runs.
            musicVolume = musicSlider.value; /*starting at last seen music volume. */
            // Sources come from the first child only, so that child must exist and hold the menu
            // music.
            _audioSource = transform.GetChild(0).GetComponents<AudioSource>(); /* get all audio elements */
            highNum = _audioSource.Length; /* number of audio elements */
            DontDestroyOnLoad(this.gameObject); /* prevents destruction on calling next scene*/
        }
    }
    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    /* sets the audio, and main menu music to be the value the user has decided to set it at via the slider */
    public void onSliderChange()
    {

        musicVolume = musicSlider.value;
        foreach(AudioSource source in _audioSource)
        {
            source.volume = musicVolume;
        }
    }
}
