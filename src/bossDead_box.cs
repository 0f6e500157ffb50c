using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Box that stops interacting and freezes in place some time after the boss object is gone.
/// </summary>
public class bossDead_box : MonoBehaviour
{
    GameObject boss;
    public float delay = 3;
    Rigidbody2D rb;
    // Start is called before the first frame update
    void Start()
    {
        boss = GameObject.Find("boss").gameObject;
        rb = GetComponent<Rigidbody2D>();
    }

    // Update is called once per frame
    void Update()
    {
        if (GameObject.Find("boss") == null)
        {
            Debug.Log("yep");
            // This runs every frame once the boss is gone, so a call is queued each frame. The
            // first one lands after delay seconds.
            Invoke("freezeSelf", delay);
        }
    }

    void freezeSelf()
    {
        GetComponent<box>().active = false;
        rb.constraints = RigidbodyConstraints2D.FreezeAll;
        Debug.Log("asdf");
    }
}
