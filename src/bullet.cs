/*
 * Handles a player projectile that takes its colour from the gun at spawn and marks what it hits.
 * Awake caches the player collider and excludes it from collisions, reads the colour from the
 * "arm" Animator and copies it to the bullet's own Animator. Update and FixedUpdate reapply that
 * same value. On any trigger contact the bullet destroys itself, after first flipping the matching
 * colour flag on "interact" objects and activating their box or meteor component.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class bullet : MonoBehaviour
{
    public Animator gunAnimator;
    public Collider2D character;
    public LayerMask layerM;
    GameObject obj;
    int colour;
    Collider2D bulCollider;
    Animator anim;
    void Awake()
    {
        bulCollider = GetComponent<Collider2D>();

        obj = GameObject.Find("PlayerCharacter");
        character = obj.GetComponent<Collider2D>();

        // Keeps the bullet from hitting the player who fired it.
        Physics2D.IgnoreCollision(character, bulCollider);

        obj = GameObject.Find("saw");
        if (obj != null)
        {
            // IgnoreLayerCollision changes the global layer matrix, so every object on these two
            // layers stops colliding, not just this pair.
            Physics2D.IgnoreLayerCollision(gameObject.layer, obj.layer);
        }

        obj = GameObject.Find("arm");
        gunAnimator = obj.GetComponent<Animator>();
        // Colour is read only once, so later gun colour changes do not affect bullets already in
        // flight. Per the branches below, 0 is red, 1 is blue and 2 is yellow.
        colour = gunAnimator.GetInteger("colour");

        anim = GetComponent<Animator>();
        anim.SetInteger("colour", colour);
    }
    // Start is called before the first frame update
    void Start()
    {
        
        
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if(collision != null)
        {
            if (collision.tag == "interact") 
            {
                if (collision.gameObject.GetComponent<box>() != null)
                {
                    // Both box and meteor receive the player transform and are switched on.
                    collision.gameObject.GetComponent<box>().sourceForYellow = character.transform;
                    collision.gameObject.GetComponent<box>().active = true ;
                }

                if (collision.gameObject.GetComponent<meteor>() != null)
                {
                    collision.gameObject.GetComponent<meteor>().sourceForYellow = character.transform;
                    collision.gameObject.GetComponent<meteor>().active = true;
                }

                Animator objAnim = collision.GetComponent<Animator>();
                Debug.Log(collision);
                
                    // Each pair of SetBool calls ends on the opposite of the flag's prior value,
                    // so a hit toggles that colour. For example, a true isRed becomes false and a
                    // false one becomes true.
                    if (colour == 0)
                    {
                        if (objAnim.GetBool("isRed") == true)
                        {
                            objAnim.SetBool("isRed", true);
                            objAnim.SetBool("isRed", false);
                        }
                        else
                        {
                            objAnim.SetBool("isRed", false);
                            objAnim.SetBool("isRed", true);
                        }

                    }
                    if (colour == 1)
                    {
                        if (objAnim.GetBool("isBlue") == true)
                        {
                            objAnim.SetBool("isBlue", true);
                            objAnim.SetBool("isBlue", false);
                        }
                        else
                        {
                            objAnim.SetBool("isBlue", false);
                            objAnim.SetBool("isBlue", true);
                        }
                    }
                    if (colour == 2)
                    {
                        if (objAnim.GetBool("isYellow") == true)
                        {
                            objAnim.SetBool("isYellow", true);
                            objAnim.SetBool("isYellow", false);
                        }
                        else
                        {
                            objAnim.SetBool("isYellow", false);
                            objAnim.SetBool("isYellow", true);
                        }

                    }
            }
            // Destroys the bullet on any trigger contact, whether the other object is tagged or
            // not.
            Destroy(gameObject);
        }


    }

    // Update is called once per frame
    void Update()
    {
        anim.SetInteger("colour", colour);
    }

    private void FixedUpdate()
    {
        anim.SetInteger("colour", colour);
    }
}
