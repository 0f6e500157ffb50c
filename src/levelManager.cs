using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Raises the saved highestLevel to this level's number and never lowers it.
/// </summary>
public class levelManager : MonoBehaviour
{
    public float levelNum;
    void Awake()
    {
        if (!PlayerPrefs.HasKey("highestLevel"))
        {
            // The first save takes this level's number directly.
            PlayerPrefs.SetFloat("highestLevel", levelNum);
        }

        if (levelNum > PlayerPrefs.GetFloat("highestLevel"))
        {
            PlayerPrefs.SetFloat("highestLevel", levelNum);
        }
    }
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
