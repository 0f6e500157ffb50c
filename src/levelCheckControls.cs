/*
 * Moves this object's local y to one of three inspector positions based on saved progress, keeping
 * x unchanged.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class levelCheckControls : MonoBehaviour
{
    public float begin;
    public float mid;
    public float end;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // A highestLevel up to 9 uses begin, above 9 up to 17 uses mid, and above 17 uses end. A
        // missing key reads as 0 and picks begin.
        if (PlayerPrefs.GetFloat("highestLevel") <= 9)
            transform.localPosition = new Vector3(transform.localPosition.x, begin);
        if (PlayerPrefs.GetFloat("highestLevel") > 9 && PlayerPrefs.GetFloat("highestLevel") <= 17)
            transform.localPosition = new Vector3(transform.localPosition.x, mid);
        if (PlayerPrefs.GetFloat("highestLevel") > 17)
            transform.localPosition = new Vector3(transform.localPosition.x, end);
    }
}
