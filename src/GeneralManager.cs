using UnityEngine;

/// <summary>
/// The game's manager. It holds the clock's tick sound, the AudioSource on its own object.
/// </summary>
[RequireComponent(typeof(AudioSource))]
public class GeneralManager : MonoBehaviour
{
    static GeneralManager instance;

    AudioSource clockDouble;

    void Awake()
    {
        instance = this;
        clockDouble = gameObject.GetComponent<AudioSource>();
    }

    /// <summary>
    /// Plays the clock's tick once.
    /// </summary>
    public static void ClockDoublePlay()
    {
        instance.clockDouble.Play();
    }
}
