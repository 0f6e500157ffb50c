using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using static Level;
using Xunit;

// The engine state is static, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from an empty engine, builds its objects as a scene holds them (Level, from the
/// example) and steps frames.
/// </summary>
public abstract class SceneTest
{
    protected SceneTest() => Engine.Reset();

    protected static void Step(int frames = 1) => Engine.Step(frames);

    protected static bool StepUntil(Func<bool> done, int frames = 1000)
    {
        for (int i = 0; i < frames && !done(); i++)
            Step();
        return done();
    }

    // Holds the keys for one frame.
    protected static void Press(params string[] keys)
    {
        foreach (string key in keys)
            Input.SetKey(key, true);
        Step();
        foreach (string key in keys)
            Input.SetKey(key, false);
    }

    // The script on its own object, each public GameObject, Slider and Animator field joined to an object named after it.
    protected static T Wired<T>(string name) where T : MonoBehaviour
    {
        var script = Obj(name, typeof(T)).GetComponent<T>();
        foreach (FieldInfo field in typeof(T).GetFields())
            if (field.FieldType == typeof(GameObject))
                field.SetValue(script, new GameObject(field.Name));
            else if (field.FieldType == typeof(Slider) || field.FieldType == typeof(Animator))
                field.SetValue(script, new GameObject(field.Name).AddComponent(field.FieldType));
        return script;
    }

    // A meteor prefab as boss and greyCannon hold it, kept inactive; a shot activates its meteor.
    protected static Rigidbody2D Meteor(string name)
    {
        GameObject o = Obj(name, typeof(Rigidbody2D), typeof(Animator), typeof(CircleCollider2D), typeof(meteor));
        o.tag = "interact";
        o.GetComponent<meteor>().active = false;
        o.SetActive(false);
        return o.GetComponent<Rigidbody2D>();
    }

    protected static boss Boss()
    {
        Obj("spit", typeof(AudioSource));
        Obj("explode", typeof(AudioSource));
        Obj("bossHit", typeof(AudioSource), typeof(AudioSource));
        var b = Obj("boss", typeof(Rigidbody2D), typeof(Animator), typeof(boss)).GetComponent<boss>();
        b.spawnpoint = b.transform;
        b.interObjectGrey = Meteor("grey");
        b.interObjectBlack = Meteor("black");
        return b;
    }

    protected static Collider2D Hit(string tag = "interact")
    {
        GameObject o = Obj("contact", typeof(BoxCollider2D));
        o.tag = tag;
        return o.GetComponent<Collider2D>();
    }
}
