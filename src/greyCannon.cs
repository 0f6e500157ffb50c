/*
 * Fires grey or black projectiles from a spawn point on a countdown, optionally with a random
 * interval that shrinks as a boss changes phase. Start sets the base interval and caches the boss
 * Animator and its phase. Update counts timeTillSpawn down, then delay, spawns the projectile
 * chosen by blackshot, resets both timers and sets velocity on the latest projectile. On a boss
 * level, firing stops once the boss is gone.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class greyCannon : MonoBehaviour
{
    public Rigidbody2D interObjectGrey;
    public Rigidbody2D interObjectBlack;
    public Transform spawnpoint;
    Rigidbody2D copy;
    Animator anim;
    public bool random;
    public float speed = 30;
    /// <summary>
    /// A blackshot of -1 makes every shot black and 0 makes every shot grey. Any other value n
    /// makes each nth shot black.
    /// </summary>
    public float blackshot = 2;
    public float delay = 0.06f;
    public float timeTillSpawn = 3;
    public bool fire = true;
    float spawnTimer;
    float delayTimer;
    /// <summary>
    /// Base for the random interval; it stays 0 when random is off.
    /// </summary>
    float originalTime;
    float shotNum = 1;
    public bool bossLevel;
    AudioSource aud;
    Animator boss;
    int phase;
    void Start()
    {
        anim = GetComponent<Animator>();
        if(random == false)
            spawnTimer = timeTillSpawn;
        else
        {
            // With timeTillSpawn 3, spawnTimer falls between 2 and 3, but the first shot still
            // waits the full inspector value.
            spawnTimer = Random.Range(timeTillSpawn/1.5f, timeTillSpawn);
            originalTime = timeTillSpawn;
        }
        delayTimer = delay;
        aud = GameObject.Find("canonFireSounds").GetComponent<AudioSource>();
        if(GameObject.Find("boss") != null)
        {
            boss = GameObject.Find("boss").GetComponent<Animator>();
            phase = boss.GetInteger("phase");
        }
        if (blackshot == -1)
        {
            anim.SetBool("isBlack", true);
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (fire == true)
        {
            Debug.Log("asdf");
            if (GameObject.Find("boss") != null)
            {
                if (phase != boss.GetInteger("phase"))
                {
                    // Each phase change divides the random base by 1.5, for example 3 to 2 to
                    // about 1.33. It has no effect when random is off.
                    originalTime /= 1.5f;
                    phase = boss.GetInteger("phase");
                }
            }
            else
            {
                if(bossLevel)
                {
                    // Once fire is false, Update only clears the fire animation, so the cannon
                    // stays silent for the rest of the scene.
                    fire = false;
                }
            }
            
            timeTillSpawn -= Time.deltaTime;
                if (timeTillSpawn <= 0)
                {
                    anim.SetBool("fire", true);
                    delay -= Time.deltaTime;
                    if (delay <= 0)
                    {
                    if(blackshot == -1)
                    {
                        anim.SetBool("isBlack", true);
                        copy = Instantiate(interObjectBlack, spawnpoint.position, spawnpoint.rotation);
                        anim.SetBool("fire", false);
                        timeTillSpawn = spawnTimer;
                        delay = delayTimer;
                        shotNum += 1;
                    }
                    else if (blackshot != 0)
                        {
                            // With blackshot 3, shots 3, 6 and 9 are black and the rest are grey.
                            if (shotNum % blackshot == 0)
                            {
                                anim.SetBool("isBlack", true);
                            }
                            else
                            {
                                anim.SetBool("isBlack", false);
                            }
                            if (shotNum % blackshot != 0)
                            {
                                copy = Instantiate(interObjectGrey, spawnpoint.position, spawnpoint.rotation);
                            }
                            else
                            {
                                copy = Instantiate(interObjectBlack, spawnpoint.position, spawnpoint.rotation);
                            }
                            anim.SetBool("fire", false);
                            timeTillSpawn = spawnTimer;
                            delay = delayTimer;
                            shotNum += 1;
                        }
                        else
                        {
                            copy = Instantiate(interObjectGrey, spawnpoint.position, spawnpoint.rotation);
                            anim.SetBool("fire", false);
                            timeTillSpawn = spawnTimer;
                            delay = delayTimer;
                            shotNum += 1;
                        }
                    if (random == true)
                    {
                        // A new interval is rolled after each shot, so the spawnTimer set in Start
                        // is used for only one interval.
                        spawnTimer = Random.Range(originalTime/1.5f, originalTime);
                    }
                    aud.Play();
                    }
                }

                if (copy != null)
                {
                    // Unlike the boss, which fires along the negative of its up axis, cannon
                    // projectiles travel along +up.
                    copy.velocity = copy.transform.up * speed;
                }
        }
        else
        {
            anim.SetBool("fire", false);
        }
    }
}
