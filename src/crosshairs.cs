/*
 * Draws a crosshair texture at the mouse at one fifth of its size while time runs. When deltaTime
 * is zero, as it is with timeScale 0, it shows the system cursor instead.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

[System.Serializable]

public class crosshairs : MonoBehaviour
{
    public Texture2D crosshairImage;
    Rect final;
    void Awake()
    {
        
    }
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    void OnGUI()
    {
        if (Time.deltaTime != 0)
        {
            Cursor.visible = false;
            float xMin = Input.mousePosition.x - crosshairImage.width * .2f / 2;
            // GUI coordinates start at the top, unlike mouse coordinates, hence Screen.height
            // minus mouse y. Subtracting half the scaled size centres the image on the pointer.
            float yMin = Screen.height - Input.mousePosition.y - crosshairImage.height * .2f / 2;
            GUI.DrawTexture(new Rect(xMin, yMin, crosshairImage.width * .2f, crosshairImage.height * .2f), crosshairImage, ScaleMode.ScaleToFit, true, 1f);
        }
        else
            Cursor.visible = true;
    }

}
