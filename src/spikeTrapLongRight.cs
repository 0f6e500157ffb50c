using UnityEngine;

/* This scrpit controls whether or not a certain spike trap platform is moving depending on the value of the
 * of the boss. Because we can't garauntee the existence of the boss in the scene, we must check for it 
 * before reading its phase. This script controls an elaborate animation event with support for different 
 * time values and difficulty phases. The platform has a warning state which vibrates the platform and warns
 * the player ahead of time before platform comes crashing down to the ground .
 */
public class spikeTrapLongRight : MonoBehaviour
{
    public bool rightSpike = true;
    public Transform spikeLeft;
    public Transform spikeRight;
    public float endPoint;
    public float warningPoint;
    private bool atOrig = true;
    public bool moving;
    private int maxTime = 10;
    private int tVar;
    private float spikeRightOriginalPosition;
    private float spikeLeftOriginalPosition;
    private bool atWarning;
    private bool atEnd;
    private bool mRight;
    private bool mLeft;
    private bool moveQueued;
    private Vector3 pos;
    private int rightRandTime, leftRandTime;
    private float timeTillSpawn;
    private int phase;
    private Animator boss;
    private void Start()
    {
        spikeLeftOriginalPosition = spikeLeft.position.y;
        spikeRightOriginalPosition = spikeRight.position.y;
        // Random.Range with ints excludes the upper bound, so this gives 5 to maxTime minus 1
        // seconds.
        rightRandTime = Random.Range(5, maxTime);
        leftRandTime = Random.Range(5, maxTime);
        if (rightSpike)
        {
            timeTillSpawn = rightRandTime;
        }
        else
        {
            timeTillSpawn = leftRandTime;
        }
        // Requires an object named "boss" at start, or this throws.
        boss = GameObject.Find("boss").GetComponent<Animator>();


    }
    // Update is called once per frame
    void Update()
    {
        /* move controller begins here, this controls the entire movement for both spike traps. Different 
         * if statements control what is moving and how long it should take to move. If the spike trap
         * is moving, the moveSpike function is called, which takes the platform through its warning, 
         * end and original positions. If the boss is gone, the platform returns to its original position.
         */
        if (GameObject.Find("boss") != null)
        {
            if (phase != boss.GetInteger("phase"))
            {
                // Each boss phase change shortens the maximum wait; 10 becomes 7, then 5, then 3.
                // A value of 2 would make the later Random.Range(2, maxTime) always return 2.
                maxTime = (int)(maxTime / 1.3f);
                phase = boss.GetInteger("phase");
            }
        }
        else
        {
            moving = false;
            // Once the boss is gone, the platform is pulled back to its start height.
            transform.position = (Vector2.MoveTowards(transform.position, new Vector2(spikeRight.position.x, spikeRightOriginalPosition), 0.1f));
        }
        if (timeTillSpawn > 0 && !moving)
        {
            timeTillSpawn -= Time.deltaTime;
        }
        else if (timeTillSpawn <= 0 && !moving
            && !moveQueued && GameObject.Find("boss") != null)
        {
            move();
        }
        if (rightSpike && moving)
        {
            moveSpike();
        }

        /* only move this platform if a bool in questio is true, start the animation off as a warning */
        if (!rightSpike && moving)
        {
            moveSpike();
        }
    }
    /* getting the spikeright into its warning state */
    private void warningRightSpike()
    {
        if (atOrig)
        {
            /* while spike to reach warning, warn player of intentions */
            transform.position = (Vector2.MoveTowards(transform.position, new Vector2(spikeRight.position.x, warningPoint), 0.1f));
            /* once reached, stop, set warning to true */
            if (transform.position == new Vector3(spikeRight.position.x, warningPoint))
            {
                atWarning = true;
                atOrig = false;
                Debug.Log("at warning becomes true");
                moving = false;  /* stop movement */
                moveQueued = true; /* ensure it cant fall down now */
                // Calling move after 2 seconds turns moving back on and clears moveQueued, so the drop
                // begins.
                Invoke("move", 2f); /* invoke to override moving in future, ensure this doesnt happen again */
            }
        }
    }
    /* only move this platform if a bool in questio is true, bring this one down if in warning position */
    private void endRightSpike()
    {
        if (atWarning && moving)
        {
            /* from warning pos, move downwards towards end point */
            transform.position = (Vector2.MoveTowards(transform.position, new Vector2(spikeRight.position.x, endPoint), 0.1f));
            /* once reached, mark it as at the end */
            if (transform.position == new Vector3(spikeRight.position.x, endPoint))
            {
                atWarning = false;
                atEnd = true;
            }
        }
    }
    /* Bring back to original position */
    private void origRightSpike()
    {
        if (atEnd && moving)
        {
            transform.position = Vector3.MoveTowards(transform.position, new Vector3(spikeRight.position.x, spikeRightOriginalPosition), 0.1f);
            if (transform.position == new Vector3(spikeRight.position.x, spikeRightOriginalPosition))
            {
                atOrig = true; /* declare were back at the start and generate a new set of numbers */
                atEnd = false;
                // Turns moving off; the platform then waits timeTillSpawn before the next cycle.
                move(); /* move() to override moving */
                rightRandTime = Random.Range(2, maxTime);
                leftRandTime = Random.Range(2, maxTime);
                /* ensure ample time to cross during execution */
                if (Mathf.Abs(rightRandTime - leftRandTime) < 2)
                {
                    leftRandTime += 2;
                }
                if (rightSpike)
                {
                    timeTillSpawn = rightRandTime;
                }
                else
                {
                    timeTillSpawn = leftRandTime;
                }
            }
        }
    }

    /* start the movement process by warning player of intentions */
    private void moveSpike()
    {
        // Only one of the three steps acts per frame, chosen by atOrig, atWarning and atEnd.
        warningRightSpike();
        endRightSpike();
        origRightSpike();
    }

    /* toggle moving and not moving */
    private void move()
    {
        moving = !moving;
        moveQueued = false;
    }
}
