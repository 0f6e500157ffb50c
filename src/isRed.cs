using UnityEngine;

/* Platform of one state and that is red */
public class isRed : MonoBehaviour
{
    private Animator anim;

    // Start is called before the first frame update
    void Start()
    {
        anim = GetComponent<Animator>();
        // Sets the flag once in Start; box reads the same parameter name from its own Animator.
        anim.SetBool("isRed", true);
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
