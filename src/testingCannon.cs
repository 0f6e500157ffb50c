using UnityEngine;

public class testingCannon : MonoBehaviour
{
    Animator anim;
    // Start is called before the first frame update
    void Start()
    {
        anim = GetComponent<Animator>();
    }

    // Update is called once per frame
    void Update()
    {
        
        // F fires the cannon trigger; G clears it if it has not been consumed yet.
        if (Input.GetKeyDown("f"))
        {
            anim.SetTrigger("fire");
        }
        if (Input.GetKeyDown("g"))
        {
            anim.ResetTrigger("fire");
        }
    }
}
