using System;
using System.IO;
using UnityEngine;
using Xunit;

// The scripts keep static state, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from a fresh scene as the example builds it, with the log captured.
/// </summary>
public abstract class SceneTest
{
    protected readonly StringWriter log = new StringWriter();

    protected SceneTest()
    {
        Console.SetOut(log);
        ExampleHost.Build();
    }

    /// <summary>
    /// Runs the example's commands, one a line.
    /// </summary>
    protected static void Run(params string[] commands)
    {
        foreach (string command in commands)
        {
            ExampleHost.Execute(command);
        }
    }

    /// <summary>
    /// The lines logged since the last call.
    /// </summary>
    protected string[] TakeLog()
    {
        string[] lines = log.ToString().Split(Environment.NewLine, StringSplitOptions.RemoveEmptyEntries);
        log.GetStringBuilder().Clear();
        return lines;
    }

    protected static float Height(string name)
    {
        return GameObject.Find(name).transform.localPosition.y;
    }
}
