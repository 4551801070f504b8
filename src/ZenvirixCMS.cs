/*
 * Bridges Unity game code and the Android activity in both directions. Public methods forward
 * requests by calling named Java methods on UnityPlayer.currentActivity, and the private
 * string-taking methods act as callbacks that parse the '#'-separated replies, set the static
 * flags and log a status line. The shared statusText field holds the last message that each method
 * hands to Logger. The request methods return void, so any result comes back only through those
 * callbacks. The object survives scene loads, and a failure to reach Java is caught and only
 * logged.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using System.Timers;
using System.Globalization;

[RequireComponent(typeof(Input))]
public class ZenvirixCMS : MonoBehaviour
{

    //GUI
	private string statusText;

	/// <summary>
	/// Read only by the obsolete parameterless GetValueFromServer, after SetOptionID fills it;
	/// ValueFromServer declares locals of the same name that shadow this field.
	/// </summary>
	private string optionID;
    /// <summary>
    /// Filled by SetFieldID for the parameterless GetValueFromServer and shadowed by a local in
    /// ValueFromServer, like optionID.
    /// </summary>
    private string fieldID;
    /// <summary>
    /// Cache for the Instance getter; nothing else in this class assigns it, including Awake.
    /// </summary>
    private static ZenvirixCMS instance;
    /// <summary>
    /// Static so any script can poll it without a reference; false until onCMSReady receives
    /// "true", and reset only by a later "false".
    /// </summary>
    public static bool cmsReady = false;
    /// <summary>
    /// Set true only by BannerAlert on "Ready"; no code here sets it back to false.
    /// </summary>
    public static bool bannerReady = false;
    
    /// <summary>
    /// Read once in Awake; turning it off lets the object be destroyed with its scene.
    /// </summary>
    public bool transferObjectsBetweenScenes = true;

    public static ZenvirixCMS Instance
    {
        // The search runs whenever the cache compares equal to null, which in Unity includes a
        // destroyed object, and it returns null if no ZenvirixCMS exists in any loaded scene.
        get
        {
            // If instance hasn't been set yet, we grab it from the scene!
            // This will only happen the first time this reference is used.
            if (instance == null)
                instance = GameObject.FindObjectOfType(typeof(ZenvirixCMS)) as ZenvirixCMS;
            return instance;
        }
    }


    void Awake()
    {
        // Renaming the object to the class name matters because the Java side reaches the private
        // callbacks below by GameObject name and method name, so the object must be called
        // "ZenvirixCMS" and those methods must keep their names.
        if (this.name != this.GetType().Name)
        {
            this.gameObject.name = (this.GetType().Name);
        }
        if (transferObjectsBetweenScenes)
        {
            // Keeps the renamed object alive across scene loads so callbacks can still reach it by
            // name.
            DontDestroyOnLoad(this.gameObject);
        }

	}

   

    void Start()
    {
    }

    /// <summary>
    /// Writes CMS plugin log messages to the console
    /// </summary>
    /// <param name="text"></param>
	void Logger(string text)
	{
		// Every status and error message in this class passes through here to the Unity console.
		Debug.Log(text);
	}    

    ///////////////////////// CALL FROM JAVA ///////////////////////////////

    private void onCMSReady(string msg)
    {
        // Any message other than "true" or "false" leaves cmsReady and statusText as they were, so
        // the previous status is logged again.
        switch (msg)
        {
            case "true":
                cmsReady = true;
                statusText = "CMS je inicijalizovan :)";
                break;

            case "false":
                statusText = "Doslo je do greske, CMS jos uvek nije inicijalizovan!";
                cmsReady = false;
                break;
        }

        Logger(statusText);
    }

    public void TurnOffUserInteraction()
    {
        Logger("TurnOffUserInteraction");
        Input.TurnOffUserInteraction();
    }

    public void TurnOnUserInteraction()
    {
        Logger("TurnOnUserInteraction");
        Input.TurnOnUserInteraction();
    }


    /// <summary>
    /// Get value on string format which is set on CMS server
    /// </summary>
    private void ValueFromServer(string msg)
    {

        // Expects "option#field#value", so "monetize#dailyReward#5" gives optionID "monetize",
        // fieldID "dailyReward" and value "5". A message with fewer than two '#' throws
        // IndexOutOfRangeException. Any text after a third '#' is dropped.
        string[] parts = msg.Split('#');
        string optionID = parts[0];
        string fieldID = parts[1];
        string value = parts[2];

        statusText = "Procitana vrednost za option:" + optionID + " i field:" + fieldID + " sa servera je: " + value;

        switch (fieldID)
        {
            case "dailyReward":
                break;
            case "facebookPostReward":
                break;
        }

        Logger(statusText);
    }

    private void BannerAlert(string message)
    {
        switch (message)
        {
            // Only the exact string "Ready" marks the banner as available; other messages only
            // log.
            case "Ready":
                statusText = "Banner ready!";
                bannerReady = true;
                // Application.loadedLevelName is the name of the last loaded scene, so the banner
                // is shown automatically only when that scene is called "Main". Otherwise game
                // code has to call ShowBanner itself.
                if (Application.loadedLevelName.Equals("Main"))
                {
                    Debug.Log("Loaded scene is MAIN MENU !!!!!!!!!!!!!!!!!!!!!!!!!");
                    ShowBanner("banner");

                }
                break;
            // bannerReady is left unchanged here, so an earlier "Ready" still counts.
            case "Unavailable":
                statusText = "Banner unavailable!";
                //nije dostupan prikaz banera
                break;
        }

        Logger(statusText);
    }

    /// <summary>
    /// e.g. when AD finished reward user by ammount
    /// </summary>
    /// <param name="amount">amount</param>
    void RewardFinished(string amount)
    {

        // An empty amount leaves no suffix, so the log reads "Reward finnished ". An amount of
        // "50" appends the prefix followed by 50.
        string winingAmount = String.Empty;

        if (amount != String.Empty)
        {
            winingAmount = "Nagrade : " + amount;
        }

        statusText = "Reward finnished " + winingAmount;

        Logger(statusText);


    }

    void isActionLoadedResult(string fullMessage)
    {
        // Expects "status#actionName", e.g. "Ready#showPopUp". A message without '#' throws at
        // parts[1]. Any other status repeats the previous statusText.
        string[] parts = fullMessage.Split('#');
        string message = parts[0];
        string actionName = parts[1];

        switch (message)
        {
            case "Ready":
                statusText = "Action sa imenom: " + actionName + " je dostupan";
                break;
            case "NotReady":
                statusText = "Action sa imenom: " + actionName + " nije dostupan";
                break;

        }
        Logger(statusText);
    }

    /// <summary>
    /// get current time as string from CMS server e.g. "15.02.2015 12:45:00"
    /// </summary>
    /// <param name="date"></param>
    void CurrentTime(string date)
    {

        // Parsing is culture-independent and accepts only the day.month.year hour:minute:second
        // layout. Any other input throws FormatException, which nothing here catches. The ToString
        // below formats with the current culture, so the logged text may differ from the input.
        DateTime time = DateTime.ParseExact(date, "dd.MM.yyyy HH:mm:ss", CultureInfo.InvariantCulture);

        statusText = "Trenutno vreme na serveru je: " + time.ToString();
        Logger(statusText);
    }

    ///////////////////////// MAIN FUNCTIONS ///////////////////////////////

    public void ShowBanner(string actionName)
    {
		statusText = "Kliknut je ShowBanner";
        Logger(statusText);

        try
        {
            // Each request builds a fresh Java class and activity handle and disposes both when
            // the using block ends. The string passed to Call must match a method name on the
            // activity exactly.
            using (var plugin = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            using (var activity = plugin.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                activity.Call("showBanner", actionName);
            }
        }
        catch
        {
            // The bare catch swallows every exception, so callers never learn that the request
            // failed.
            Logger( "Error Contacting Android!");
        }
    }

    public void HideBanner()
    {
        statusText = "Kliknut je HideBanner";
		Logger(statusText);

        try
        {
            using (var plugin = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            using (var activity = plugin.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                activity.Call("hideBanner");
            }
        }
        catch
        {
            Logger( "Error Contacting Android!");
        }
    }

    /// <summary>
    /// Get current time as string from CMS server e.g. "15.02.2015 12:45:00"
    /// </summary>
	public void GetCurrentTimeFromServer()
	{
		statusText = "Kliknuto je GetCurrentTimeFromServer";
		Logger(statusText);

		try
		{
			using (var plugin = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
			using (var activity = plugin.GetStatic<AndroidJavaObject>("currentActivity"))
			{
				// No value is returned here; CurrentTime is the callback that parses the time
				// format in which the answer is expected.
				activity.Call("getCurrentTimeFromServer");
			}
		}
		catch
		{
			Logger( "Error Contacting Android!");
		}
	}

    /// <summary>
    /// Start registered action saved on CMS Server e.g. "showPopUp" or "showNewLevel".
    /// </summary>
    /// <param name="actionName">Action name e.g. showPopUp"</param>
    public void StartCMSAction(string actionName)
    {
		statusText = "Kliknut je StartCMSAction za " + actionName;
		Logger(statusText);

		try
      {
		    using (var plugin = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
			using (var activity = plugin.GetStatic<AndroidJavaObject>("currentActivity"))
		    {
			    // Whatever the action does runs on the Java side; this call only passes its name.
			    activity.Call("startAction",actionName);
		    }
      }
      catch
      {
		    Logger( "Error Contacting Android!");
      }
    }

    /// <summary>
    /// Check if action saved on CMS Server with action name e.g. "showPopUp" is available to user
    /// </summary>
    /// <param name="actionName">Action name e.g. showPopUp"</param>
    public void IsActionLoaded(string actionName)
    {
		statusText = "Kliknut je isActionLoaded za ID "+actionName;
		Logger(statusText);

		try
      {
		    using (var plugin = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
			using (var activity = plugin.GetStatic<AndroidJavaObject>("currentActivity"))
		    {
			    // The availability answer is expected through isActionLoadedResult, which parses
			    // "status#actionName".
			    activity.Call("isActionLoaded",actionName);
		    }
      }
      catch
      {
		    Logger( "Error Contacting Android!");
      }
    }

    /// <summary>
    /// This methode reads option and value both saved on CMS Server
    /// </summary>
    /// <param name="optionName">Option name e.g. monetize</param>
    /// <param name="valueName">Value name e.g. facebookPostReward</param>
    public void GetValueFromServer(string optionName, string valueName)
    {
        statusText = "Kliknut je GetValueFromServer sa optionName-om: : " + optionName + " valueName-om: " + valueName;
        Logger(statusText);

        try
        {
            using (var plugin = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            using (var activity = plugin.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                // Sends the two names as separate string arguments; ValueFromServer parses replies
                // in "option#field#value" order.
                activity.Call("getValue", optionName, valueName);
            }
        }
        catch
        {
            Logger("Error Contacting Android!");
        }
    }

    public void RemoveADs()
    {
        statusText = "Kliknut je RemoveADs";
        Logger(statusText);

        try
        {
            using (var plugin = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            using (var activity = plugin.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                // Only forwards the request; bannerReady and the other flags here are left
                // unchanged.
                activity.Call("removeAds");
            }
        }
        catch
        {
            Logger("Error Contacting Android!");
        }
    }



    /////////////////////// DEPRICATED METHODES ////////////////////////////



	[Obsolete]
    void VideoADAlert(string message)
    {
        switch (message)
        {
            case "Ready":
                statusText = "VIDEO IS READY";
                break;
            case "NotReady":
                statusText = "VIDEO IS NOT READY";
                statusText = "Video nije dostupan";
                break;
            case "Started":
                statusText = "VIDEO AD STARTED";
                break;
            case "Ended":
                statusText = "VIDEO AD ENDED";
                break;
            case "Reward":
                statusText = "Dobio si nagradu od XXX coin-a";

                break;
        }
        Logger(statusText);
    }

	[Obsolete]
    void InterstitialStatus(string fullMessage)
    {
        // Same "status#id" layout as isActionLoadedResult; a message without '#' throws at
        // parts[1].
        string[] parts = fullMessage.Split('#');
        string message = parts[0];
        string option = parts[1];

        switch (message)
        {
            case "Ready":
                statusText = "Interstitial sa ID-jem: " + option + " je dostupan";
                break;
            case "NotReady":
                statusText = "Interstitial sa ID-jem: " + option + " nije dostupan";
                break;

        }
        Logger(statusText);
    }

    [Obsolete]
    void ReturnedValueFromServer(string msg)
    {

        // Field order is value#option#field, unlike ValueFromServer's option#field#value. Only the
        // option and field pairs 10/83, 10/102 and 12/100 set statusText; any other pair logs the
        // previous status again.
        string[] parts = msg.Split('#');
        string value = parts[0];
        string optionID = parts[1];
        string fieldID = parts[2];

        switch (optionID)
        {
            case "10":
                switch (fieldID)
                {
                    case "83":
                        statusText = "Procitana vrednost 1 sa servera je: " + value + " , za optionID: " + optionID + " , za fieldID: " + fieldID;
                        break;
                    case "102":
                        statusText = "Procitana vrednost 2 sa servera je: " + value + " , za optionID: " + optionID + " , za fieldID: " + fieldID;
                        break;
                }
                break;
            case "12":
                switch (fieldID)
                {
                    case "100":
                        statusText = value + " , optionID: " + optionID + " , fieldID: " + fieldID;
                        break;
                    default:
                        break;
                }
                break;
        }
        Logger(statusText);
    }

	[Obsolete]
    /// <summary>
    /// This methode triggers banner
    /// </summary>
	public void ShowBanner(int ID)
	{
		statusText = "Kliknut je ShowBanner";
		try
		{
			using (var plugin = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
			using (var activity = plugin.GetStatic<AndroidJavaObject>("currentActivity"))
			{
				// Calls showBanner with no arguments, while the string overload passes an action
				// name.
				activity.Call("showBanner");
			}
		}
		catch
		{
			Logger( "Error Contacting Android!");
		}
	}


    [Obsolete]
    public void SetOptionID(int option_ID)
    {
        // Must be called together with SetFieldID before the parameterless GetValueFromServer,
        // which reads both fields.
        optionID = option_ID.ToString();
    }

    [Obsolete]
    public void SetFieldID(int field_ID)
    {
        fieldID = field_ID.ToString();
    }

    [Obsolete]
    public void ShowVideoAd(int ID)
    {
        // Forwards unchanged, so a video ad and an interstitial go through the same Java call.
        ShowZenvirixCMSInterstial(ID);
    }

    [Obsolete]
	public void IsVideoReady(int ID)
	{
		statusText = "Kliknut je isVideoReady za ID "+ID;
		try
		{
			using (var plugin = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
			using (var activity = plugin.GetStatic<AndroidJavaObject>("currentActivity"))
			{
				// ID+"" turns the integer into its decimal string, e.g. 7 becomes "7", before the
				// Java call.
				activity.Call("isVideoReady",ID+"");
			}
		}
		catch
		{
			Logger( "Error Contacting Android!");
		}
	}

    [Obsolete]
    public void IsInterstitialReady(int ID)
    {
		statusText = "Kliknut je IsInterstitialReady za ID "+ID;
		try
		{
			using (var plugin = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
			using (var activity = plugin.GetStatic<AndroidJavaObject>("currentActivity"))
			{
				activity.Call("IsInterstitialReady",ID+"");
			}
		}
		catch
		{
			Logger( "Error Contacting Android!");
		}
    }


	[Obsolete]
    /// <summary>
    /// This methode reads value from CMS Server
    /// </summary>
    public void GetValueFromServerWithValues(int option_ID, int field_ID)
    {
        statusText = "Kliknut je GetValueFromServer sa optionID-jem: " + optionID + " , i fieldID-jem: " + fieldID;
        try
        {
            using (var plugin = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            using (var activity = plugin.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                // Both integers are sent as decimal strings to getValueFromServer, the same Java
                // method the parameterless overload uses.
                activity.Call("getValueFromServer", option_ID + "", field_ID + "");
            }
        }
        catch
        {
            Logger("Error Contacting Android!");
        }
    }
    
	[Obsolete]
    /// <summary>
    /// This methode reads value from CMS Server
    /// </summary>
    public void GetValueFromServer()
	{
		// If SetOptionID or SetFieldID was never called, the field is null. Concatenation treats
		// it as empty, so both the log text and the Java argument become "".
		statusText = "Kliknut je GetValueFromServer sa optionID-jem: "+optionID+" , i fieldID-jem: "+fieldID;
		try
		{
			using (var plugin = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
			using (var activity = plugin.GetStatic<AndroidJavaObject>("currentActivity"))
			{
				activity.Call("getValueFromServer",optionID+"",fieldID+"");
			}
		}
		catch
		{
		    Logger( "Error Contacting Android!");
		}
	}


    [Obsolete]
	public void ShowZenvirixCMSInterstial(int ID)
	{
		statusText = "Kliknut je ShowInterstial/VideoAd sa ID-jem: "+ID; 
		try
		{
			using (var plugin = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
			using (var activity = plugin.GetStatic<AndroidJavaObject>("currentActivity"))
			{
				// The ID is passed as a decimal string; the Java method name here is spelled
				// differently from the C# method name.
				activity.Call("ShowZenvirixCMSInterstitial",ID+"");
			}
		}
		catch
		{
			Logger( "Error Contacting Android!");
		}
	}
}
