using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// A fresh engine for each test, with settings in memory and the printed lines captured. Scenes
/// come from the example's builders and input goes through the host's verbs.
/// </summary>
public abstract class SceneTest : IDisposable
{
    readonly TextWriter m_Console = Console.Out;
    readonly StringWriter m_Output = new StringWriter();

    protected SceneTest()
    {
        Console.SetOut(m_Output);
        Engine.Reset();
        UnityEngine.Random.InitState(1);
    }

    public void Dispose()
    {
        Console.SetOut(m_Console);
    }

    /// <summary>Everything printed so far, and nothing thrown by a script.</summary>
    protected string Output
    {
        get
        {
            Assert.DoesNotContain("Exception", m_Output.ToString());
            return m_Output.ToString();
        }
    }

    protected static void Load(int scene) { Host.Start(scene); }

    protected static void Do(params string[] lines)
    {
        foreach (string line in lines) Host.Do(line);
    }

    protected static GameObject Get(string name) { return GameObject.Find(name); }
    protected static T Get<T>(string name) { return GameObject.Find(name).GetComponent<T>(); }
    protected static string TextOf(string name) { return Get<Text>(name).text; }
    protected static bool Shown(string name) { return GameObject.Find(name) != null; }
}
