using UnityEngine;

public class testing : MonoBehaviour
{
    private Animator anim;
    // Start is called before the first frame update
    void Start()
    {
        anim = GetComponent<Animator>();
    }

    // Update is called once per frame
    void Update()
    {
        // Keys 1 to 3 toggle the colour flags for trying out box states; the same keys also pick
        // gun colours in gunAndArm.
        if (Input.GetKeyDown("1"))
        {
            anim.SetBool("isRed", !anim.GetBool("isRed"));
        }

        if (Input.GetKeyDown("2"))
        {
            anim.SetBool("isBlue", !anim.GetBool("isBlue"));
        }
        if (Input.GetKeyDown("3"))
        {
            anim.SetBool("isYellow", !anim.GetBool("isYellow"));
        }
    }
}
