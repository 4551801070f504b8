using UnityEngine;

/// <summary>
/// The game's own input component. The scripts read the pointer here, not from UnityEngine.Input
/// directly, so that an ad or a CMS action can switch the player's input off while it shows.
/// </summary>
public class Input : MonoBehaviour
{
    static bool userInteraction = true;

    public static bool multiTouchEnabled
    {
        get { return UnityEngine.Input.multiTouchEnabled; }
        set { UnityEngine.Input.multiTouchEnabled = value; }
    }

    public static Vector3 mousePosition
    {
        get { return UnityEngine.Input.mousePosition; }
    }

    /// <summary>
    /// No press is reported while user interaction is off.
    /// </summary>
    public static bool GetMouseButtonDown(int button)
    {
        return userInteraction && UnityEngine.Input.GetMouseButtonDown(button);
    }

    /// <summary>
    /// No held button is reported while user interaction is off.
    /// </summary>
    public static bool GetMouseButton(int button)
    {
        return userInteraction && UnityEngine.Input.GetMouseButton(button);
    }

    /// <summary>
    /// A release always comes through, so that a drag under way ends.
    /// </summary>
    public static bool GetMouseButtonUp(int button)
    {
        return UnityEngine.Input.GetMouseButtonUp(button);
    }

    public static void TurnOffUserInteraction()
    {
        userInteraction = false;
    }

    public static void TurnOnUserInteraction()
    {
        userInteraction = true;
    }
}
