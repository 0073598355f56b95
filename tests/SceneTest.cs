using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The engine's state is global, like Unity's: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from an empty scene and reads what the engine prints.
/// </summary>
public abstract class SceneTest : IDisposable {
    private readonly TextWriter console = Console.Out;
    private readonly StringWriter output = new StringWriter();

    protected SceneTest() {
        Engine.NewScene();
        Console.SetOut(output);
    }

    public void Dispose() {
        Console.SetOut(console);
    }

    /// <summary>How many times the line was printed.</summary>
    protected int Printed(string line) {
        return output.ToString().Split('\n').Count(l => l == line);
    }

    protected static void Frames(int count) {
        for (int i = 0; i < count; i++) Engine.Frame();
    }

    protected static void Seconds(float seconds) {
        Frames((int)Math.Round(seconds / Engine.FrameTime));
    }

    protected static Vector3 Pixel(float x, float y) {
        return new Vector3(500f + 100f * x, 500f + 100f * y, 0f);
    }

    /// <summary>The mouse at world (x, y), its button held or not, for one frame.</summary>
    protected static void Mouse(float x, float y, bool held) {
        Input.mousePosition = Pixel(x, y);
        Input.mouseButtonHeld = held;
        Engine.Frame();
    }

    protected static void MainCamera() {
        GameObject camera = new GameObject("Main Camera") { tag = "MainCamera" };
        camera.transform.position = new Vector3(0f, 0f, -10f);
        camera.AddComponent<Camera>();
    }

    protected static T Place<T>(float x, float y) where T : Component, new() {
        GameObject go = new GameObject(typeof(T).Name);
        go.transform.position = new Vector3(x, y, 0f);
        return go.AddComponent<T>();
    }
}
