using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using com.unity3d.player;
using UnityEngine;

/// <summary>
/// Plays Unity's and Android's part for the game's scripts: builds the clock scene in code, as
/// the scene holds it, starts the CMS plugin's stand-in, and runs frames and calls from typed
/// commands.
/// </summary>
public static class ExampleHost
{
    const string Usage = "usage: down X Y | move X Y | up | frames N | scene NAME | value OPTION FIELD VALUE"
        + " | action NAME REWARD | noplugin | Method [ARG...] (of ZenvirixCMS)";

    /// <summary>
    /// The CMS plugin's stand-in, which the scene was started with.
    /// </summary>
    public static CmsPluginActivity plugin { get; private set; }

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
    /// Loads a fresh scene "Main" and builds the clock in it, and the CMS bridge unless one was
    /// kept, then starts the plugin. The clock's centre is at screen 200,200; the hands pivot on
    /// it, the hour hand 60 long and in front of the minute hand, which is 100 long.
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
        if (ZenvirixCMS.Instance == null)
        {
            new GameObject("CMS").AddComponent<ZenvirixCMS>();
        }
        plugin = new CmsPluginActivity();
        UnityPlayer.currentActivity = plugin;
        plugin.onCreate();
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
            case "scene" when words.Length == 2:
                Application.loadedLevelName = words[1];
                break;
            case "value" when words.Length == 4:
                plugin.values[(words[1], words[2])] = words[3];
                break;
            case "action" when words.Length == 3:
                plugin.actions[words[1]] = words[2];
                break;
            case "noplugin" when words.Length == 1:
                UnityPlayer.currentActivity = null;
                break;
            default:
                if (words.Length == 0 || !CallZenvirixCMS(words[0], words.Skip(1).ToArray()))
                {
                    Console.WriteLine(Usage);
                }
                break;
        }
    }

    /// <summary>
    /// Calls the method of ZenvirixCMS of that name, public (a button's call) or private (the
    /// plugin's reply). An argument that reads as a whole number goes to an int parameter where
    /// an overload takes one. False when no method fits.
    /// </summary>
    static bool CallZenvirixCMS(string name, string[] args)
    {
        MethodInfo method = typeof(ZenvirixCMS).GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
            .Where(m => m.Name == name && m.GetParameters().Length == args.Length && m.GetParameters()
                .Select((p, i) => p.ParameterType == typeof(string) || p.ParameterType == typeof(int) && int.TryParse(args[i], out _))
                .All(fits => fits))
            .OrderByDescending(m => m.GetParameters().Count(p => p.ParameterType == typeof(int)))
            .FirstOrDefault();
        if (method == null)
        {
            return false;
        }
        try
        {
            method.Invoke(ZenvirixCMS.Instance, method.GetParameters()
                .Select((p, i) => p.ParameterType == typeof(int) ? (object)int.Parse(args[i]) : args[i]).ToArray());
        }
        catch (TargetInvocationException e)
        {
            Console.WriteLine(e.InnerException.GetType().Name + ": " + e.InnerException.Message);
        }
        return true;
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
            Ticks()));
    }

    /// <summary>
    /// How many times the clock's tick has played.
    /// </summary>
    public static int Ticks()
    {
        return GameObject.Find("GeneralManager").GetComponent<AudioSource>().timesPlayed;
    }

    /// <summary>
    /// The z angle of the named object.
    /// </summary>
    public static float Angle(string name)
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
