using UnityEngine;

/* The bullet spawning functionality */
public class bulletSpawn : MonoBehaviour
{
    public Rigidbody2D bullet;
    public GameObject arm;
    /* speed of bullet spawn */
    public float speed = 30.0f;
    /* whether gun can shoot or not */
    public bool shoot = true;
    private Rigidbody2D copy;
    private AudioSource[] audio;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        /* sets down click to fire particle and randomly selects a fire sound effect to play with each particle*/
        if (Input.GetMouseButtonDown(0) && shoot && (Time.deltaTime>0) && GameObject.Find("arm"))
        {
            // Only the latest bullet is stored in copy, so velocity is kept only for the newest
            // shot.
            copy = Instantiate(bullet, transform.position, transform.rotation);
            audio = GameObject.Find("bulletSounds").GetComponents<AudioSource>();
            audio[Random.Range(0, audio.Length)].Play();
        }

        /* moves the bullet to the right */
        if (copy != null)
        {
            // Velocity is reapplied every frame along the bullet's own right axis, so the spawn
            // rotation sets the direction.
            copy.velocity = copy.transform.right * speed;
        }
    }
}
