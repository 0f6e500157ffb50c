using UnityEngine;

// Plays one level with scripted input and prints what the scripts computed.
GameObject player = Level.Build();
box crate = Level.Box(new Vector3(6, -0.5f));
var body = player.GetComponent<Rigidbody2D>();
var arm = GameObject.Find("arm").GetComponent<Animator>();
var crateAnim = crate.GetComponent<Animator>();
var crateBody = crate.GetComponent<Rigidbody2D>();

void Show(string step) => System.Console.WriteLine(
    $"{step,-12} player {player.transform.position} velocity {body.velocity} | colour {arm.GetInteger("colour")} | " +
    $"box red {crateAnim.GetBool("isRed")} blue {crateAnim.GetBool("isBlue")} yellow {crateAnim.GetBool("isYellow")} velocity {crateBody.velocity}");

void Press(string key)
{
    Input.SetKey(key, true);
    Engine.Step();
    Input.SetKey(key, false);
}

Input.mousePosition = Camera.main.WorldToScreenPoint(crate.transform.position);
Input.SetAxis("Horizontal", 1);
Engine.Step(5);
Show("walk right");
Input.SetAxis("Horizontal", 0);
Press("space");
Show("jump");
Press("2");
Show("blue gun");
Press("1");
Show("red gun");
Press("mouse0");
Show("fire");

// The physics would report the contact: the shot enters the box's trigger once within reach.
for (int frame = 0; frame < 30 && GameObject.Find("bullet(Clone)"); frame++)
{
    GameObject shot = GameObject.Find("bullet(Clone)");
    if (((Vector2)(shot.transform.position - crate.transform.position)).magnitude < 1.5f)
    {
        shot.SendMessage("OnTriggerEnter2D", crate.GetComponent<Collider2D>());
        Show("hit");
    }
    Engine.Step();
}

Engine.Step(3);
Show("after");
