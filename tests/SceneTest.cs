using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Builds a test's scene objects as a scene holds them, and destroys them after the test.</summary>
public abstract class SceneTest : IDisposable
{
    readonly List<GameObject> objects = new List<GameObject>();

    protected GameObject Make(string name, GameObject parent = null)
    {
        GameObject go = new GameObject(name);
        if (null != parent)
            go.transform.parent = parent.transform;
        objects.Add(go);
        return go;
    }

    protected static void Run(int frames, float deltaTime = 0.02f)
    {
        for (int i = 0; i < frames; i++)
            EngineHost.Frame(deltaTime);
    }

    protected static void Near(Vector3 expected, Vector3 actual, float tolerance = 0.01f)
    {
        Assert.True((expected - actual).magnitude < tolerance, $"expected {expected}, got {actual}");
    }

    public void Dispose()
    {
        foreach (GameObject go in objects)
            UnityEngine.Object.Destroy(go);
    }
}

/// <summary>Runs a check from another script's message, as a scene's own script would.</summary>
public class Probe : MonoBehaviour
{
    public Action start;
    public Action preRender;
    void Start() => start?.Invoke();
    void OnPreRender() => preRender?.Invoke();
}
