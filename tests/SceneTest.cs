using UnityEngine;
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

    // Holds the keys for one frame.
    protected static void Press(params string[] keys)
    {
        foreach (string key in keys)
            Input.SetKey(key, true);
        Step();
        foreach (string key in keys)
            Input.SetKey(key, false);
    }
}
