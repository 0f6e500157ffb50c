using System;
using UnityEngine;

/// <summary>
/// The host's part for one level: the objects its scene holds, joined as the scene joins them.
/// </summary>
public static class Level
{
    public const int groundLayer = 8, platformLayer = 9;

    public static GameObject Obj(string name, params Type[] components)
    {
        var o = new GameObject(name);
        foreach (Type type in components)
            o.AddComponent(type);
        return o;
    }

    static GameObject Child(string name, Transform parent, Vector3 localPosition, params Type[] components)
    {
        GameObject o = Obj(name, components);
        o.transform.parent = parent;
        o.transform.localPosition = localPosition;
        return o;
    }

    /// <summary>
    /// Builds the player with its arm, gun and shot, the ground, the sound objects and the camera; returns the player.
    /// </summary>
    public static GameObject Build()
    {
        Obj("Main Camera", typeof(Camera)).tag = "MainCamera";
        Obj("bulletSounds", typeof(AudioSource), typeof(AudioSource), typeof(AudioSource));
        Obj("changeGunSounds", typeof(AudioSource));
        // Ground tiles 0.4 apart, so a ground check of radius 0.2 finds one anywhere along the floor.
        for (float x = -4; x <= 12; x += 0.4f)
        {
            GameObject tile = Obj("ground", typeof(BoxCollider2D));
            tile.layer = groundLayer;
            tile.transform.position = new Vector3(x, -1);
        }

        GameObject player = Obj("PlayerCharacter", typeof(Rigidbody2D), typeof(Animator), typeof(SpriteRenderer), typeof(BoxCollider2D), typeof(playerCharacter));
        player.tag = "Player";
        var character = player.GetComponent<playerCharacter>();
        character.groundCheck = Child("groundCheck", player.transform, new Vector3(0, -1)).transform;
        character.groundLayer = 1 << groundLayer;
        character.platformLayer = 1 << platformLayer;

        GameObject arm = Child("arm", player.transform, new Vector3(-1, 0), typeof(SpriteRenderer), typeof(Animator), typeof(gunAndArm));
        arm.GetComponent<gunAndArm>().charSr = player.GetComponent<SpriteRenderer>();
        GameObject shot = Obj("bullet", typeof(Rigidbody2D), typeof(Animator), typeof(CircleCollider2D), typeof(bullet));
        shot.tag = "bullet";
        shot.SetActive(false);
        Child("spawnPoint", arm.transform, new Vector3(4, 1), typeof(bulletSpawn)).GetComponent<bulletSpawn>().bullet = shot.GetComponent<Rigidbody2D>();
        return player;
    }

    public static box Box(Vector3 position)
    {
        GameObject o = Obj("box", typeof(Rigidbody2D), typeof(Animator), typeof(BoxCollider2D), typeof(box));
        o.tag = "interact";
        o.transform.position = position;
        return o.GetComponent<box>();
    }
}
