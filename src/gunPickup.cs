using UnityEngine;

/*
 * Script controls pickup of new gun in level 2
 * When player collides with this, this updates the players gun to a new colour.
 */
public class gunPickup : MonoBehaviour
{
    /// <summary>
    /// Written straight into gunAndArm.highestGun, which caps colour selection: 1 allows colours 0
    /// and 1, 2 also allows 2.
    /// </summary>
    public int newHighestGun = 1;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if(collision != null)
        {
            if (collision.tag == "Player")
            {
                collision.GetComponentInChildren<gunAndArm>().highestGun = newHighestGun;
                collision.GetComponentInChildren<gunAndArm>().isGun = true;
                GameObject.Find("changeGunSounds").GetComponentInChildren<AudioSource>().Play();
                collision.GetComponentInChildren<bulletSpawn>().shoot = true;
                // Destroying the pickup stops a second trigger from resetting the gun again.
                Destroy(this.gameObject);
            }
        }
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
