/*
 * Drives a boss that fires grey and black projectiles on a randomized timer, patrols between fixed
 * bounds and moves through hit phases. Update runs shootMeteor and one of two movement routines
 * each frame until phase reaches 3. OnTriggerEnter2D raises phase on each "interact" contact,
 * which shortens spawnTimer and raises projectile speed. The direction and right fields are shared
 * by both movement routines and flipDirection, and shotNum and spawnTimer carry firing state
 * across shots.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class boss : MonoBehaviour
{
    public Rigidbody2D interObjectGrey;
    public Rigidbody2D interObjectBlack;
    public Transform spawnpoint;
    /// <summary>
    /// Update, shootMeteor and the hit handler all read phase, and at 3 firing and movement stop.
    /// Its starting value comes from the inspector, so a start of 2 makes the first hit fatal.
    /// </summary>
    public int phase;
    Rigidbody2D copy;
    Rigidbody2D[] allRgbd;
    Animator anim;
    /// <summary>
    /// Counts shots from 1, so with blackshot 2 shots 1, 3 and 5 are grey and shots 2, 4 and 6 are
    /// black.
    /// </summary>
    float shotNum = 1;
    public float speed = 30;
    public float movSpeed = 5;
    public float blackshot = 2;
    public float delay = 0.06f;
    public float timeTillSpawn = 3;
    /// <summary>
    /// Holds the base interval that hits divide, while timeTillSpawn is the live countdown.
    /// </summary>
    float spawnTimer;
    float delayTimer;
    AudioSource aud;
    Rigidbody2D rgbd;
    float direction;
    bool right;
    public bool levelSet3;
    GameObject audHitSounds;
    AudioSource explode;
    AudioSource randHitSounds;

    // Start is called before the first frame update
    void Start()
    {
        rgbd = GetComponent<Rigidbody2D>();
        anim = GetComponent<Animator>();
        aud = GameObject.Find("spit").GetComponent<AudioSource>();
        spawnTimer = timeTillSpawn;
        delayTimer = delay;
        direction = 1;
        right  = true;
        explode = GameObject.Find("explode").GetComponent<AudioSource>();
        audHitSounds = GameObject.Find("bossHit");

        // Random.Range with int arguments excludes the upper bound, so any index it returns is
        // valid. The bossHit object needs at least one AudioSource.
        randHitSounds = audHitSounds.GetComponents<AudioSource>()[Random.Range(0, audHitSounds.GetComponents<AudioSource>().Length)];
    }

    // Update is called once per frame
    void Update()
    {
        if (phase != 3)
            shootMeteor();

        // When levelSet3 is true the boss patrols vertically instead of horizontally.
        if (levelSet3 == false && phase != 3)
        {
            move();
        }
        else if(phase != 3)
        {
            moveUpDown();
        }
    }

    void shootMeteor()
    {
        timeTillSpawn -= Time.deltaTime;
        if (timeTillSpawn <= 0 && phase != 3)
        {
            anim.SetBool("fire", true);
            // After the countdown ends, the fire animation starts and the shot waits a further
            // delay seconds, 0.06 by default.
            delay -= Time.deltaTime;
            if (delay <= 0)
            {
                if (shotNum % blackshot == 0)
                {
                    anim.SetBool("isBlack", true);
                }
                else
                {
                    anim.SetBool("isBlack", false);
                }
                aud.Play();

                if (shotNum % blackshot != 0)
                {
                    copy = Instantiate(interObjectGrey, spawnpoint.position, spawnpoint.rotation);
                }
                else
                {
                    copy = Instantiate(interObjectBlack, spawnpoint.position, spawnpoint.rotation);
                }

                anim.SetBool("fire", false);
                // With spawnTimer 3 the next wait falls between about 1.67 and 3 seconds. After
                // two hits spawnTimer is 1/3, giving about 0.19 to 0.33 seconds.
                timeTillSpawn = Random.Range(spawnTimer/1.8f, spawnTimer);
                delay = delayTimer;
                shotNum += 1;
            }
        }
        // Only the latest projectile gets its velocity set each frame, along the negative of its
        // own up axis.
        if (copy != null)
        {
            copy.velocity = -copy.transform.up * speed;
        }
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.tag == "interact")
        {
            phase += 1;
            switch (phase)
            {
                case 1:
                    speed += 1;
                    anim.SetInteger("phase", 1);
                    // Dividing by 3 on each hit takes spawnTimer from 3 to 1 to 1/3. The shorter
                    // range takes effect the next time timeTillSpawn is reset.
                    spawnTimer /= 3;
                    randHitSounds.Play();
                    // Plays the sound already chosen, then picks the one for the next hit.
                    randHitSounds = audHitSounds.GetComponents<AudioSource>()[Random.Range(0, audHitSounds.GetComponents<AudioSource>().Length)];
                    break;
                case 2:
                    speed += 1;
                    anim.SetInteger("phase", 2);
                    spawnTimer /= 3;
                    randHitSounds.Play();
                    randHitSounds = audHitSounds.GetComponents<AudioSource>()[Random.Range(0, audHitSounds.GetComponents<AudioSource>().Length)];
                    break;
                case 3:
                    explode.Play();
                    GetComponent<Rigidbody2D>().constraints = RigidbodyConstraints2D.FreezeAll;
                    anim.SetInteger("phase", 3);
                    // Freezing the body and delaying Destroy by 0.7 s lets the phase 3 animation
                    // and explosion play in place.
                    Destroy(gameObject, .7f);
                    break;
            }
        }
    }

    void move()
    {
        rgbd.velocity = direction * transform.right * movSpeed;
        // The right flag makes each bound flip direction once, so the boss does not flip again on
        // every frame it stays past x = 7 or -7.
        if (transform.position.x >= 7 && right)
        {
            right = false;
            flipDirection();
        }
        else if (transform.position.x <= -7 && right == false)
        {
            flipDirection();
            right = true;
        }
    }

    void moveUpDown()
    {
        rgbd.velocity = direction * transform.right * movSpeed;
        Debug.Log(rgbd.velocity);
        // Uses the same one-flip rule as move, but checks y at -2.8 and 3.3 while velocity still
        // follows transform.right.
        if (transform.position.y <= -2.8 && right == true)
        {
            right = false;
            flipDirection();
        }
        else if (transform.position.y >= 3.3 && right == false)
        {
            flipDirection();
            right = true;
        }
    }

    float RandomTime()
    {
        return 0;
    }
    
    void flipDirection()
    {
        if(direction == 1)
        {
            direction = -1;
        }
        else
        {
            direction = 1;
        }
    }



}
