using System;
using System.Linq;
using UnityEngine;

// The stand-in's state is static, so tests run one at a time, each from an empty scene.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts from an empty scene, fresh time, input and saves.</summary>
public abstract class SceneTest
{
    protected SceneTest() => Engine.Reset();

    /// <summary>An object as a scene would hold it, optionally tagged, placed and parented.</summary>
    protected static GameObject Obj(string name, string tag = null, Vector3 at = default, Transform parent = null)
    {
        var g = new GameObject(name);
        if (tag != null) g.tag = tag;
        g.transform.parent = parent;
        g.transform.position = at;
        return g;
    }

    /// <summary>Ten blank textures named "0" to "9", as the digit displays take them.</summary>
    protected static Texture2D[] Digits() => Enumerable.Range(0, 10).Select(i => new Texture2D { name = i.ToString() }).ToArray();

    protected static string Shown(params Texture[] digits) => string.Concat(digits.Select(d => d.name));
}

public static class SceneExtensions
{
    /// <summary>Adds a component and sets its fields, as a scene file would before Awake.</summary>
    public static T With<T>(this GameObject g, Action<T> set = null) where T : Component, new()
    {
        var c = g.AddComponent<T>();
        set?.Invoke(c);
        return c;
    }
}
