using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

// The engine's state is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test plays scene 0 through host/, as typed commands, with sound and music on; what the game
/// prints is kept, and a script's exception fails the test.
/// </summary>
public abstract class GameTest : IDisposable
{
    protected readonly StringWriter output = new StringWriter();
    readonly StringWriter errors = new StringWriter();

    protected GameTest()
    {
        Console.SetOut(output);
        Console.SetError(errors);
        PlayerPrefs.SetInt("IsSoundOn", 0);
        PlayerPrefs.SetInt("IsMusicOn", 0);
        Program.Start();
    }

    public void Dispose() { Assert.Equal("", errors.ToString()); }

    protected static void Do(params string[] commands)
    {
        foreach (string command in commands)
            Program.Command(command);
    }

    protected static T Find<T>() where T : Object { return Object.FindObjectOfType<T>(); }

    /// <summary>
    /// The newest arrow of that tag that flies.
    /// </summary>
    protected static Rigidbody2D Flying(string tag)
    {
        return Object.FindObjectsOfType<Rigidbody2D>().LastOrDefault(rb => rb.gameObject.tag == tag && !rb.isKinematic);
    }

    protected static T Part<T>(string tag) where T : Component
    {
        return Object.FindObjectsOfType<T>().First(c => c.gameObject.tag == tag);
    }

    protected static void Gone(Object o) { Assert.True(o == null, o + " is still there"); }
}
