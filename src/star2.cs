using UnityEngine;

public class star2 : MonoBehaviour
{
    private Animator anim;
    public bool reverse;
    // Start is called before the first frame update
    void Start()
    {
        Debug.Log("reverse = " + reverse);
        anim = GetComponent<Animator>();
        // The Animator parameter is only set when reverse is true; otherwise its default is kept.
        if (reverse)
        {
            anim.SetBool("reverse", true);
            Debug.Log("reverse of this = " + anim.GetBool("reverse"));
        }
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
