using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Scrolls the credits up to y 13.5, then starts the fade to the main menu.
/// </summary>
public class credits : MonoBehaviour
{
    public float speed = 10;
    public Animator fade;
    private Vector2 target;
    Vector2 position;
    SpriteRenderer sr;
    // Start is called before the first frame update
    void Start()
    {
        Cursor.visible = false;
        target = new Vector2(0, 13.5f);
        position = gameObject.transform.position;
    }

    // Update is called once per frame
    void Update()
    {
        float step = speed * Time.deltaTime;
        transform.position = Vector2.MoveTowards(transform.position, target, step);

        // An exact compare works because MoveTowards returns the target itself on arrival. The
        // trigger is set again every frame after that.
        if(transform.position.y == target.y)
        {
            fade.SetTrigger("mainMenuFade");
        }
    }
}
