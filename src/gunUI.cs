using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Mirrors the gun colour on the UI. It hides itself for good once the arm reports isGun false,
/// because a disabled object's Update stops.
/// </summary>
public class gunUI : MonoBehaviour
{
    Animator anim;
    Animator gunColour;
    // Start is called before the first frame update
    void Start()
    {
        anim = GetComponent<Animator>();
    }

    // Update is called once per frame
    void Update()
    {
        // Scenes without "arm" leave the UI untouched.
        if (GameObject.Find("arm"))
        {
            gunColour = GameObject.Find("arm").GetComponent<Animator>();
            if (gunColour.GetBool("isGun"))
            {
                anim.SetInteger("colour", gunColour.GetInteger("colour"));
            }
            else
            {
                gameObject.SetActive(false);
            }
        }
        
    }
}
