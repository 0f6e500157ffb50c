using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class inGameMenu : MonoBehaviour
{
    KeyCode myKey;
    // Start is called before the first frame update
    void Start()
    {
        // Escape is the only key this holds.
        myKey = KeyCode.Escape;
    }

    // Update is called once per frame
    void Update()
    {

    }
}
