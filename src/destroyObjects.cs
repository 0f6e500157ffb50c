using UnityEngine;
using UnityEngine.SceneManagement;

public class destroyObjects : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// Destroys only the entering Collider2D component, and its GameObject stays.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if(collision != null)
        {
            Destroy(collision);
        }
        
    }
}
