/*
 * Steps through a cutscene one panel per click. Update moves the object toward target. When it
 * arrives and clicks remain, nPanel is shown, and a click raises y by 10 and sets a new target.
 * Once clicks reaches numClicks, a click fires the nextScene fade trigger.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class cutscenes : MonoBehaviour
{
    public float speed = 10;
    public int numClicks = 4;
    private float moveTo;
    private float y;
    private Vector2 target;
    public GameObject nPanel;
    public Animator fade;
    int clicks;
    public string nextScene;
    AudioSource audClick;

    private void Awake()
    {
        Cursor.visible = false;
        GameObject.Find("cutsceneMusic").GetComponent<AudioSource>().volume = PlayerPrefs.GetFloat("musicVolume");
        audClick = GameObject.Find("click").GetComponent<AudioSource>();
        audClick.volume = PlayerPrefs.GetFloat("soundVolume");
    }
    // Start is called before the first frame update
    void Start()
    {
        target = new Vector2(0, y);
    }

    // Update is called once per frame
    void Update()
    {
        float step = speed * Time.deltaTime;
        transform.position = Vector2.MoveTowards(transform.position, target, step);
        Debug.Log(transform.position);
        Debug.Log(y);
        // The exact equality works because MoveTowards returns the target itself once it is within
        // one step.
        if(transform.position.y == y && clicks < numClicks)
        {

            nPanel.SetActive(true);
            if (Input.GetMouseButtonDown(0))
            {
                // The last click leaves y unchanged. With numClicks 4, y goes 0, 10, 20, 30, and
                // the fourth click stays at 30.
                if(clicks < numClicks - 1)
                    y += 10;
                target = new Vector2(0, y);
                audClick.Play();
                clicks++;
            }
        }
        else
        {
            nPanel.SetActive(false);
        }

        // GetMouseButtonDown stays true for the whole frame, so the click that brings clicks to
        // numClicks also fires the fade here.
        if(clicks == numClicks && Input.GetMouseButtonDown(0))
        {
            audClick.Play();
            fade.SetTrigger(nextScene);
        }
    }
}
