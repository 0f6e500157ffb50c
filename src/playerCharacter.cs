using System;
using UnityEngine;

//This script allows us to move the character
//left, right and also perform jumps. The script can 
//be expanded to include other features such as shoot, attack and 
//or other actions.
public class playerCharacter : MonoBehaviour
{
    
    Rigidbody2D rgbdy2D;
    SpriteRenderer spR;
    BoxCollider2D collider;
    CircleCollider2D groundCollider;
    Animator anim;
    bool right = true;

    //these 3 parameters are to allow us to set the
    //movement speed of the character
    //the checking for the ground and the force we apply to
    //the character via the y-axis in the event that
    //they jump
    public float speed = 10f;
    public float groundCheckRadius = 0.2f;
    public float jumpForce = 300f;
    public Transform groundCheck;
    public LayerMask groundLayer;
    public LayerMask platformLayer;
    private bool grounded;

    /// <summary>
    /// Starts far from any platform position so the first frame on a moving platform differs from
    /// it.
    /// </summary>
    float transformPrev = 999999f;
    private Collider2D onPlatform;
    private float timestamp;
    private float timeBetweenJumps = 0.333333f;

    void Awake()
    {
        rgbdy2D = GetComponent<Rigidbody2D>();
        anim = GetComponent<Animator>();
        spR = GetComponent<SpriteRenderer>();
        collider = GetComponent<BoxCollider2D>();
    }

    void Update()
    {
        // Jump input is read in Update because GetKeyDown would be missed in FixedUpdate frames.
        jump();
    }

    //We use this function to check when the left or 
    //right keys are pressed. 
    
    void FixedUpdate()
    {
        // Velocity is set in FixedUpdate to stay in step with physics.
        movement();
    }
    /* player movement controller */
    void movement()
    {
        /* get whether character is grounded */
        grounded = Physics2D.OverlapCircle(groundCheck.position, groundCheckRadius, groundLayer) || Physics2D.OverlapCircle(groundCheck.position, groundCheckRadius, platformLayer);

        float hDirection = Input.GetAxis("Horizontal");
        float yDirectionForSpace = Input.GetAxis("Vertical");

        onPlatform = Physics2D.OverlapCircle(groundCheck.position, groundCheckRadius, platformLayer);


        /* if the velocity of this object is different compared to that of the platform we're on (i.e not moving at same rate) 
         * set our velocity to encompass both platform and user speeds.
         */
        if (onPlatform)
        {
            if (onPlatform.GetComponent<Rigidbody2D>().velocity.x != 0
                && Math.Round(transformPrev, 2) != Math.Round(onPlatform.transform.position.x, 2))
            {
                Vector2 moveVelocity = new Vector2(hDirection * speed + onPlatform.GetComponent<Rigidbody2D>().velocity.x, rgbdy2D.velocity.y);
                Debug.Log("Platform speed at " + onPlatform.GetComponent<Rigidbody2D>().velocity.x);
                rgbdy2D.velocity = moveVelocity;
            }
            /* otherwise just keep current speed of player */
            else
            {
                Vector2 moveVelocity = new Vector2(hDirection * speed, rgbdy2D.velocity.y);
                rgbdy2D.velocity = moveVelocity;
            }
            transformPrev = onPlatform.transform.position.x;
        }
        // if ortogonal view, ensure move only on x axis
        else if (rgbdy2D.gravityScale == 1)
        {
            Vector2 moveVelocity = new Vector2(hDirection * speed, rgbdy2D.velocity.y);
            rgbdy2D.velocity = moveVelocity;
        }
        /* side scrolling */
        else
        {
            Vector2 moveVelocity = new Vector2(hDirection * speed, yDirectionForSpace * speed);
            rgbdy2D.velocity = moveVelocity;
        }
        /* animation flipping */
        if (hDirection == 0)
        {
            anim.SetBool("isWalking", false);
        }

        if (hDirection < 0)
        {
            anim.SetBool("isWalking", true);
            right = false;
        }

        if (hDirection > 0)
        {
            anim.SetBool("isWalking", true);
            right = true;
        }
    }
    private void jump()
    {
        //check for ground beneath player
        grounded = Physics2D.OverlapCircle(groundCheck.position, groundCheckRadius, groundLayer) || Physics2D.OverlapCircle(groundCheck.position, groundCheckRadius, platformLayer);

        /* Jump Code - jump when Space or W key is pressed */
        /* and player is grounded */
        bool jump = Input.GetKeyDown("space") || Input.GetKeyDown("w");

        // Non-short-circuit & still evaluates all terms; the jump needs the cooldown, the key and
        // the ground. The cooldown of about a third of a second stops repeated forces while the
        // ground check still overlaps after take-off.
        if(Time.time >= timestamp & jump & grounded)
        {
            rgbdy2D.AddForce(new Vector2(0, jumpForce));
            timestamp = Time.time + timeBetweenJumps;
        }

        // Is jumping/falling
        anim.SetBool("isGrounded", grounded);
    }
}
