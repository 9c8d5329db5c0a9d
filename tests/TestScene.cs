using System;
using System.IO;
using UnityEngine;

/// <summary>Test helper: a fresh scene and captured standard output.</summary>
static class TestScene
{
    /// <summary>Empties the scene and the saved PlayerPrefs, as a first start would find them.</summary>
    public static void Fresh(bool development = false)
    {
        Host.Reset();
        File.Delete("PlayerPrefs.txt");
        Host.Development = development;
    }

    /// <summary>A GameObject named after the component, with it added (Awake runs).</summary>
    public static T Add<T>() where T : Component
    {
        return new GameObject(typeof(T).Name).AddComponent<T>();
    }

    public static string Capture(Action action)
    {
        var previous = Console.Out;
        var writer = new StringWriter();
        Console.SetOut(writer);
        try { action(); } finally { Console.SetOut(previous); }
        return writer.ToString();
    }
}
