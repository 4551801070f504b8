// A plain stand-in of the CMS/ads plugin's Android activity and of its server: the methods that
// the game's ZenvirixCMS calls, each answering through UnityPlayer.UnitySendMessage from tables of
// values and actions that the host fills. Not the plugin's code.
using System;
using System.Collections.Generic;
using System.Globalization;
using com.unity3d.player;

/// <summary>
/// The plugin's activity, its methods named as the game calls them.
/// </summary>
public class CmsPluginActivity
{
    /// <summary>
    /// The server's values by option and field.
    /// </summary>
    public readonly Dictionary<(string option, string field), string> values = new Dictionary<(string option, string field), string>();

    /// <summary>
    /// The server's actions by name, each with its reward.
    /// </summary>
    public readonly Dictionary<string, string> actions = new Dictionary<string, string>();

    bool adsRemoved;

    /// <summary>
    /// The banner that shows, or null.
    /// </summary>
    public string banner { get; private set; }

    static void Reply(string methodName, string message)
    {
        UnityPlayer.UnitySendMessage("ZenvirixCMS", methodName, message);
    }

    /// <summary>
    /// Starts the plugin, as the activity does when it is created: the CMS is ready, and so is
    /// the banner.
    /// </summary>
    public void onCreate()
    {
        Reply("onCMSReady", "true");
        Reply("BannerAlert", "Ready");
    }

    public void showBanner(string name)
    {
        if (!adsRemoved)
        {
            banner = name;
            Console.WriteLine("CMS plugin: banner " + name + " shown");
        }
    }

    public void showBanner()
    {
        showBanner("banner");
    }

    public void hideBanner()
    {
        banner = null;
        Console.WriteLine("CMS plugin: banner hidden");
    }

    public void getCurrentTimeFromServer()
    {
        Reply("CurrentTime", DateTime.Now.ToString("dd.MM.yyyy HH:mm:ss", CultureInfo.InvariantCulture));
    }

    public void getValue(string option, string field)
    {
        Reply("ValueFromServer", option + "#" + field + "#" + Value(option, field));
    }

    public void isActionLoaded(string name)
    {
        Reply("isActionLoadedResult", Status(name) + "#" + name);
    }

    /// <summary>
    /// Shows the action with the player's input off, then gives its reward; an action the server
    /// does not have does nothing.
    /// </summary>
    public void startAction(string name)
    {
        string reward;
        if (actions.TryGetValue(name, out reward))
        {
            Reply("TurnOffUserInteraction", "");
            Reply("RewardFinished", reward);
            Reply("TurnOnUserInteraction", "");
        }
    }

    /// <summary>
    /// Hides the banner and shows none after it.
    /// </summary>
    public void removeAds()
    {
        adsRemoved = true;
        hideBanner();
    }

    public void getValueFromServer(string optionId, string fieldId)
    {
        Reply("ReturnedValueFromServer", Value(optionId, fieldId) + "#" + optionId + "#" + fieldId);
    }

    public void isVideoReady(string id)
    {
        Reply("VideoADAlert", Status(id));
    }

    public void IsInterstitialReady(string id)
    {
        Reply("InterstitialStatus", Status(id) + "#" + id);
    }

    /// <summary>
    /// Runs the action of that id, as startAction does.
    /// </summary>
    public void ShowZenvirixCMSInterstitial(string id)
    {
        startAction(id);
    }

    string Value(string option, string field)
    {
        string value;
        values.TryGetValue((option, field), out value);
        return value;
    }

    string Status(string name)
    {
        return actions.ContainsKey(name) ? "Ready" : "NotReady";
    }
}
