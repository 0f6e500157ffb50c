using UnityEngine;

/*
 * This script controls the functionality of the strobe platforms, which essentially
 * transforms the platform into a deathbox if the aniamtion is within a certain boundary
 */
public class death : MonoBehaviour
{
    public GameObject animDeath;
    public float delayDeath = 0.3f;
    private GameObject obj;
    public bool destrucatable;
    private bool deathflag;
    private GameObject aud, audDeath;
    private AudioSource randDeathSound;
    private void Start()
    {
        aud = GameObject.Find("meteor sound");
        audDeath = GameObject.Find("death sounds");
        // One death sound is chosen per platform at start, not per death.
        randDeathSound = audDeath.GetComponents<AudioSource>()[Random.Range(0, audDeath.GetComponents<AudioSource>().Length)];
    }
    // when collides with object
    void OnTriggerStay2D(Collider2D collision)
    {

        if (collision != null)
        {
            // if its the player, freezes all the constraints and forces it into a dead state
            if (collision.tag == "Player")
            {
                collision.GetComponent<Rigidbody2D>().constraints = RigidbodyConstraints2D.FreezeAll;
                // isDead is set just above, so the check below always passes and the destroy is
                // rescheduled every frame the player stays in the trigger.
                collision.GetComponent<Animator>().SetBool("isDead", true);

                /* if death flag not turned on, destroys the animation that exists in mid animation and plays the death sound effect */
                if (!deathflag)
                {
                    // deathflag makes the animation removal and sound happen once per platform.
                    Destroy(animDeath);
                    randDeathSound.Play();
                    deathflag = true;
                }

                /* only destroys character once the character has had it's death animation played */
                if (collision.GetComponent<Animator>().GetBool("isDead"))
                {
                    Destroy(collision.gameObject, delayDeath);
                }
            }
            /* if  destructable is true, destroys the platform so the player can no longer stand on it */
            if (destrucatable && collision.tag != "bullet")
            {
                this.transform.GetComponent<Collider2D>().enabled = false;
                this.transform.GetComponent<Rigidbody2D>().constraints = RigidbodyConstraints2D.FreezeAll;
                aud.GetComponent<AudioSource>().Play();
                this.transform.GetComponent<Animator>().SetBool("destroy", true);
                // 0.85 seconds leaves time for the "destroy" animation before the object goes.
                Destroy(this.gameObject, 0.85f);
            }
        }
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
