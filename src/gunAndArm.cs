using UnityEngine;
/*
 * This script controls how the character bends and orients themselves
 * to follow the mouse when game is playing. This script may control
 * the animation of the arm, guns, and the player so that they can all
 * follow the mouse and spin around.
 */
public class gunAndArm : MonoBehaviour
{
    SpriteRenderer sr; /* sprite renderer (because we want to flip y when gun wants to spin back towards right instead of left) */
    Transform tr; /* transform to control rotation of arm */
    Animator anim;
    bool right = true;
    AudioSource aud;
    public SpriteRenderer charSr; /* sprite renderer of player object sprite */
    public int highestGun = 2;
    public bool isGun = true;

    void Awake()
    {
        /* gets the necessary components, sets animator based on which gun we have on */
        sr = GetComponent<SpriteRenderer>();
        anim = GetComponent<Animator>();
        anim.SetBool("isGun", isGun);
        aud = GameObject.Find("changeGunSounds").GetComponent<AudioSource>();
    }

    // Update is called once per frame
    void Update()
    {
        /* check if time scale is not 0, because if 0, Input.mousePosition becomes a huge number that is near infinity as soon 
         * as the game is paused (very very weird) this fixed the problem.
         */
        if(Time.deltaTime != 0)
        {
            /* use atan2 formula to find the angle and rotation of the attachment of the gun by the character */
            Vector3 pos = Camera.main.WorldToScreenPoint(transform.position);
            Vector3 dir = Input.mousePosition - pos;
            float angle = Mathf.Atan2(dir.y, dir.x) * Mathf.Rad2Deg;
            transform.rotation = Quaternion.AngleAxis(angle, Vector3.forward);

            /* if gun is at the 90-270 degree mark it flips over btu if not it stays oriented normally */
            if(transform.rotation.z > 0.7 || transform.rotation.z < -0.7)
            {
                sr.flipY = true;
                transform.localPosition = new Vector3(1, 0, 0);
                /* flip player based on if gun is turning around */
                if (right)
                { 
                    // right tracks the flip so charSr.flipX is only written on a change of side.
                    charSr.flipX = true;
                    right = false;
                }
                /* makes sure bullet spawns correctly on gun */
                transform.GetChild(0).localPosition = new Vector3(4, -1, 0);
            }
            else
            {
                if (!right) 
                { 
                    charSr.flipX = false;
                    right = true;
                }
                sr.flipY = false;
                transform.localPosition = new Vector3(-1, 0, 0);
                /* make sure bullet spawns correctly on gun */
                transform.GetChild(0).localPosition = new Vector3(4, 1, 0);
            }
            anim.SetBool("isGun", isGun);

            /* if we have access to a gun */
            if (isGun)
            {
                /* sets x press to default colour and plays sound effect */
                if (Input.GetKeyDown("1") || Input.GetKeyDown(KeyCode.Mouse3))
                {
                    anim.SetInteger("colour", 0);
                    aud.Play();
                }
                /* sets y press to colour red and plays sound */
                if (Input.GetKeyDown("2") || Input.GetKeyDown(KeyCode.Mouse4))
                {
                    // Colours above highestGun are ignored, so a key for a locked colour does
                    // nothing and plays no sound.
                    if (highestGun >= 1)
                    {
                        anim.SetInteger("colour", 1);
                        aud.Play();
                    }
                }
                /* sets y press to colour blue and plays sound */
                if (Input.GetKeyDown("3") || Input.GetKeyDown(KeyCode.Mouse2))
                { 
                    if(highestGun >= 2)
                    {
                        anim.SetInteger("colour", 2);
                        aud.Play();
                    }
                }
                /* brings to next colour in list. resets to 0 which is default */
                if (Input.GetMouseButtonDown(1))
                {
                    int colour = anim.GetInteger("colour");
                    // Cycles up to highestGun and wraps; with highestGun 1 the order is 0, 1, 0.
                    if (colour + 1 > highestGun)
                    {
                        colour = 0;
                    }
                    else
                    {
                        colour += 1; 
                    }
                    anim.SetInteger("colour", colour);
                    aud.Play();
                }
            }
        }
    }
}
