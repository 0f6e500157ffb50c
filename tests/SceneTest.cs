using System;
using UnityEngine;
using Xunit;

// The engine state is static, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from an empty engine, builds its objects as a scene holds them and steps frames.
/// </summary>
public abstract class SceneTest
{
    protected SceneTest() => Engine.Reset();

    protected static GameObject Obj(string name, params Type[] components)
    {
        var o = new GameObject(name);
        foreach (Type type in components)
            o.AddComponent(type);
        return o;
    }

    protected static void Step(int frames = 1) => Engine.Step(frames);

    // Holds the keys for one frame.
    protected static void Press(params string[] keys)
    {
        foreach (string key in keys)
            Input.SetKey(key, true);
        Step();
        foreach (string key in keys)
            Input.SetKey(key, false);
    }

    protected static GameObject Player()
    {
        GameObject player = Obj("PlayerCharacter", typeof(Rigidbody2D), typeof(Animator), typeof(SpriteRenderer), typeof(BoxCollider2D), typeof(playerCharacter));
        player.tag = "Player";
        var groundCheck = new GameObject("groundCheck");
        groundCheck.transform.parent = player.transform;
        groundCheck.transform.localPosition = new Vector3(0, -1);
        var character = player.GetComponent<playerCharacter>();
        character.groundCheck = groundCheck.transform;
        character.groundLayer = 1 << 8;
        character.platformLayer = 1 << 9;
        GameObject ground = Obj("ground", typeof(BoxCollider2D));
        ground.layer = 8;
        ground.transform.position = new Vector3(0, -1);
        return player;
    }
}
