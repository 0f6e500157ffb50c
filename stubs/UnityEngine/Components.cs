// Stand-in for the Unity engine (not Unity itself): the components src/ reads and writes. They store
// what the scripts set; the only simulation is moving bodies by their velocity and finding overlaps.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    [Flags]
    public enum RigidbodyConstraints2D { FreezePositionX = 1, FreezePositionY = 2, FreezeRotation = 4, FreezeAll = 7 }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public RigidbodyConstraints2D constraints;
        public float gravityScale = 1;

        // One physics step of 0.02 s at mass 1.
        public void AddForce(Vector2 force) => velocity = velocity + force * 0.02f;

        internal void Move(float seconds)
        {
            Vector3 p = transform.position;
            if ((constraints & RigidbodyConstraints2D.FreezePositionX) == 0)
                p.x += velocity.x * seconds;
            if ((constraints & RigidbodyConstraints2D.FreezePositionY) == 0)
                p.y += velocity.y * seconds;
            transform.position = p;
        }
    }

    public class Collider2D : Behaviour { }
    public class BoxCollider2D : Collider2D { }
    public class CircleCollider2D : Collider2D { }

    public class SpriteRenderer : Component
    {
        public bool flipX, flipY;
    }

    public class Animator : Behaviour
    {
        // Bool, int and trigger parameters; one never set reads false or 0.
        Dictionary<string, int> parameters = new Dictionary<string, int>();
        public bool GetBool(string name) => parameters.GetValueOrDefault(name) != 0;
        public void SetBool(string name, bool value) => parameters[name] = value ? 1 : 0;
        public int GetInteger(string name) => parameters.GetValueOrDefault(name);
        public void SetInteger(string name, int value) => parameters[name] = value;
        public void SetTrigger(string name) => parameters[name] = 1;
        public void ResetTrigger(string name) => parameters[name] = 0;

        internal override Component Copy()
        {
            var copy = (Animator)base.Copy();
            copy.parameters = new Dictionary<string, int>(parameters);
            return copy;
        }
    }

    public class AudioSource : Behaviour
    {
        public float volume = 1;
        public bool isPlaying { get; private set; }
        public void Play() => isPlaying = true;
        // Ends the track, as a clip reaching its end would.
        public void Stop() => isPlaying = false;
    }

    public class Texture : Object
    {
        public int width, height;
    }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
    }

    // An orthographic camera: world units map to screen pixels around the camera's position.
    public class Camera : Behaviour
    {
        const float orthographicSize = 5;

        public static Camera main => Engine.objects.Where(o => o.tag == "MainCamera" && o.activeInHierarchy).Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null);

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            float pixelsPerUnit = Screen.height / (2 * orthographicSize);
            Vector3 d = position - transform.position;
            return new Vector3(Screen.width / 2f + d.x * pixelsPerUnit, Screen.height / 2f + d.y * pixelsPerUnit, d.z);
        }
    }

    public struct LayerMask
    {
        int mask;
        public static implicit operator int(LayerMask layerMask) => layerMask.mask;
        public static implicit operator LayerMask(int mask) => new LayerMask { mask = mask };

        // Unity's built-in layers; a project's own layer names are not known here and read -1.
        static readonly string[] names = { "Default", "TransparentFX", "Ignore Raycast", null, "Water", "UI" };
        public static int NameToLayer(string layerName) => Array.IndexOf(names, layerName);
    }

    public static class Physics2D
    {
        internal static readonly HashSet<(Collider2D, Collider2D)> ignoredPairs = new HashSet<(Collider2D, Collider2D)>();
        internal static readonly HashSet<(int, int)> ignoredLayers = new HashSet<(int, int)>();

        // An enabled collider on a layer of the mask whose position lies within radius of point.
        public static Collider2D OverlapCircle(Vector2 point, float radius, int layerMask) =>
            Engine.objects.Where(o => o.activeInHierarchy && (layerMask & 1 << o.layer) != 0)
                .SelectMany(o => o.GetComponents<Collider2D>())
                .FirstOrDefault(c => c.enabled && ((Vector2)c.transform.position - point).magnitude <= radius);

        public static void IgnoreCollision(Collider2D collider1, Collider2D collider2) => ignoredPairs.Add((collider1, collider2));
        public static bool GetIgnoreCollision(Collider2D collider1, Collider2D collider2) => ignoredPairs.Contains((collider1, collider2)) || ignoredPairs.Contains((collider2, collider1));

        public static void IgnoreLayerCollision(int layer1, int layer2, bool ignore = true)
        {
            var pair = (Math.Min(layer1, layer2), Math.Max(layer1, layer2));
            if (ignore)
                ignoredLayers.Add(pair);
            else
                ignoredLayers.Remove(pair);
        }
    }
}
