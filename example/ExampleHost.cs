using System;
using System.Globalization;
using UnityEngine;

/// <summary>
/// Plays Unity's part for the game's scripts: builds the clock scene in code, as the scene holds
/// it, and runs frames from typed commands.
/// </summary>
public static class ExampleHost
{
    const string Usage = "usage: down X Y | move X Y | up | frames N";

    public static void Main()
    {
        Build();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            Execute(line);
        }
    }

    /// <summary>
    /// Loads a fresh scene "Main" and builds the clock in it. The clock's centre is at screen
    /// 200,200; the hands pivot on it, the hour hand 60 long and in front of the minute hand,
    /// which is 100 long.
    /// </summary>
    public static void Build()
    {
        Application.LoadLevel("Main");
        new GameObject("Main Camera").AddComponent<Camera>().transform.position = new Vector3(0, 0, -10);
        AddHand("Hour", 60, -1);
        AddHand("Minute", 100, 0);
        new GameObject("BackgroundProzor");
        new GameObject("Sun").transform.localPosition = new Vector3(0, MoveHandsOnMouseDown.pos1, 5);
        new GameObject("Moon").transform.localPosition = new Vector3(0, -MoveHandsOnMouseDown.pos1, 5);
        new GameObject("GeneralManager").AddComponent<GeneralManager>();
        GameObject clock = new GameObject("Clock");
        clock.transform.position = new Vector3(200, 200, 0);
        clock.AddComponent<MoveHandsOnMouseDown>();
    }

    static void AddHand(string name, float length, float depth)
    {
        GameObject hand = new GameObject(name);
        hand.transform.position = new Vector3(200, 200, 0);
        BoxCollider box = hand.AddComponent<BoxCollider>();
        box.center = new Vector3(0, length / 2, depth);
        box.size = new Vector3(10, length, 1);
    }

    /// <summary>
    /// Runs one command line and prints what it shows; a line that is no command prints the
    /// usage.
    /// </summary>
    public static void Execute(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        float x = 0;
        float y = 0;
        int frames = 0;
        bool point = words.Length == 3 && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out x)
            && float.TryParse(words[2], NumberStyles.Float, CultureInfo.InvariantCulture, out y);
        switch (words.Length > 0 ? words[0] : "")
        {
            case "down" when point:
                RunFrames(new Vector3(x, y, 0), true, 1);
                break;
            case "move" when point:
                RunFrames(new Vector3(x, y, 0), UnityEngine.Input.GetMouseButton(0), 1);
                break;
            case "up" when words.Length == 1:
                RunFrames(UnityEngine.Input.mousePosition, false, 1);
                break;
            case "frames" when words.Length == 2 && int.TryParse(words[1], out frames):
                RunFrames(UnityEngine.Input.mousePosition, UnityEngine.Input.GetMouseButton(0), frames);
                break;
            default:
                Console.WriteLine(Usage);
                break;
        }
    }

    static void RunFrames(Vector3 pointer, bool leftButton, int frames)
    {
        UnityEngine.Input.SetMouse(pointer, leftButton);
        for (int i = 0; i < frames; i++)
        {
            Application.RunFrame();
        }
        Console.WriteLine(string.Format(CultureInfo.InvariantCulture,
            "hour {0} minute {1} sky {2} sun {3} moon {4} total {5} laps {6} ticks {7}",
            Round(Angle("Hour")), Round(Angle("Minute")), Round(Angle("BackgroundProzor")),
            Round(GameObject.Find("Sun").transform.localPosition.y), Round(GameObject.Find("Moon").transform.localPosition.y),
            Round(MoveHandsOnMouseDown.TOTAL_ROTATION), Round(MoveHandsOnMouseDown.fullRotations),
            GameObject.Find("GeneralManager").GetComponent<AudioSource>().timesPlayed));
    }

    static float Angle(string name)
    {
        return GameObject.Find(name).transform.localRotation.eulerAngles.z;
    }

    /// <summary>
    /// Rounds to two decimals, with no minus sign on a zero.
    /// </summary>
    static double Round(float value)
    {
        return Math.Round(value, 2) + 0.0;
    }
}
