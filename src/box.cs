using System;
using UnityEngine.SceneManagement;
using UnityEngine;

/*
 * This script controls pushable boxes that can interact with platforms that can detect colours
 * Boxes can have state of red, blue, or yellow unlike the platforms which can be ones of both
 * red and blue. This box can be interacted with player when gun is in right positions
 */
public class box : MonoBehaviour
{
    private Rigidbody2D rb;
    private Animator anim;
    private Collider2D phys;
    private GameObject obj;
    public Transform sourceForYellow;

    /* a vector which controls speed at which object will be moving typically */
    public float speedVal = 2;

    /* These three variablles control how fast the object ought to be going currently because there are functions to 
     * control specific movement like when yellow is selected and when blue on it's own is selected.*/
    private float up, side, addSide, speedDecr = 1, dontMove = 1;
    private bool yellowFirstTime = true, holding;
    public bool active = true, isRed, isBlue, isYellow;

    /* fields to set at beginning */
    public float decreaseSpeed = 2;

    private int count;
    void Awake()
    {
        rb = GetComponent<Rigidbody2D>();
        anim = GetComponent<Animator>();
        anim.SetBool("isRed", isRed);
        anim.SetBool("isBlue", isBlue);
        anim.SetBool("isYellow", isYellow);
        // 3-5 is the deathbox so this ensures the box still collides with it
        int deathLayer = LayerMask.NameToLayer("3-5");
        Physics2D.IgnoreLayerCollision(this.gameObject.layer, deathLayer, false);
        // the saw can never collide with this box
        obj = GameObject.Find("saw");
        if (obj != null)
        {
            // This disables collision for whole layers, so every object on the box's layer stops
            // colliding with the saw's layer.
            Physics2D.IgnoreLayerCollision(this.gameObject.layer, obj.layer);
        }

    }

    // Update is called once per frame
    void Update()
    {
        // ensures that the box is inrange and not deactivated
        if (active)
        {
            side = rb.velocity.x;
            if (anim.GetBool("isRed"))
            {
                // if red, impose constant up force, and keep it upwards facing
                up = speedVal;
                // Red pushes the box up at speedVal each frame; this constraint is overwritten
                // later in the frame by the yellow or combination branches.
                rb.constraints = RigidbodyConstraints2D.FreezeRotation;
            }
            else
            {
                // if not red, make sure it can fall normally to the ground
                up = rb.velocity.y;
            }
            if (anim.GetBool("isBlue"))
            {
                // if blue slowdown
                speedDecr = decreaseSpeed;
            }
            else
            {
                speedDecr = 1;
            }
            if (anim.GetBool("isYellow"))
            {
                // if yellow, let it move only horizontally, unless it is both red and blue
                if (!anim.GetBool("isRed") || !anim.GetBool("isBlue"))
                {
                    // Bitwise complement freezes every constraint except X position, so the box
                    // slides sideways only.
                    rb.constraints = ~RigidbodyConstraints2D.FreezePositionX;
                }
                else
                {
                    rb.constraints = ~RigidbodyConstraints2D.FreezePositionY;
                }
                // dictates direction movement of moving blue platform. 
                if (yellowFirstTime)
                {
                    yellowFirstTime = false;
                    // On the first frame of yellow the box picks a fixed direction away from
                    // sourceForYellow, kept until yellow is turned off.
                    if (this.transform.position.x - sourceForYellow.position.x < 0)
                    {
                        addSide = -speedVal;
                    }
                    else
                    {
                        addSide = speedVal;
                    }
                }
            }
            else
            {
                // if not yellow, ensure there is no addon value to the velocity and restrict horizontal movement and rotation
                addSide = 0;
                rb.constraints = RigidbodyConstraints2D.FreezePositionX | RigidbodyConstraints2D.FreezeRotation;
                // Re-arms the direction choice for the next time yellow turns on.
                yellowFirstTime = true;
            }
            // if everything is on, only restrict rotation
            if(anim.GetBool("isRed") && anim.GetBool("isBlue") && anim.GetBool("isYellow"))
            {
                rb.constraints = RigidbodyConstraints2D.FreezeRotation;
            }
            // if blue and red, let it move only vertically
            else if(anim.GetBool("isRed") && anim.GetBool("isBlue"))
            {
                rb.constraints = ~RigidbodyConstraints2D.FreezePositionY;
            }
            // if red and yellow, it can move horizontally but has constant upward velocity
            else if(anim.GetBool("isRed") && anim.GetBool("isYellow"))
            {
                rb.constraints = RigidbodyConstraints2D.FreezeRotation;
            }

            // rounds off because overshooting velocity vector seemed to happen a lot.
            side = (float)Math.Round(addSide / speedDecr, 1);

            // final velocity
            rb.velocity = new Vector2(side, up / speedDecr);
        }
        
    }
}
