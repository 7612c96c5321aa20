// Sign-in service stand-ins (Facebook and Twitter plug-ins): sign-in always succeeds, a post is
// logged with its text, link and image size, and its completion handler or event is called.
// Events reach live handlers only, as a handler of an unloaded scene is gone on the phone.
using System;
using System.Linq;
using UnityEngine;

// Sign-in never fails here and no dialog is shown, so the failure and dialog events stay silent.
#pragma warning disable CS0067

static class PluginEvents
{
    public static void Fire(Delegate handlers, params object[] args)
    {
        if (handlers == null)
        {
            return;
        }
        foreach (Delegate d in handlers.GetInvocationList().Where(d => !(d.Target is UnityEngine.Object) || (UnityEngine.Object)d.Target))
        {
            d.DynamicInvoke(args);
        }
    }
}

public static class FacebookManager
{
    public static event Action<string> loginFailedEvent;
    public static event Action loginSucceededEvent;
    public static event Action dialogCompletedEvent;
    public static event Action dialogDidNotCompleteEvent;

    internal static void loginSucceeded()
    {
        PluginEvents.Fire(loginSucceededEvent);
    }
}

public static class FacebookAndroid
{
    static bool sessionValid;

    public static void init(string appId)
    {
        Debug.Log("FacebookAndroid: init");
    }

    public static bool isSessionValid()
    {
        return sessionValid;
    }

    public static void loginWithRequestedPermissions(string[] permissions)
    {
        // loginSucceededEvent fires inside this call, before it returns, whereas the real plug-in
        // raises it later, once its login finishes.
        sessionValid = true;
        Debug.Log("FacebookAndroid: logged in with " + string.Join(", ", permissions));
        FacebookManager.loginSucceeded();
    }

    public static void logout()
    {
        sessionValid = false;
        Debug.Log("FacebookAndroid: logged out");
    }
}

public class Facebook
{
    static readonly Facebook theInstance = new Facebook();

    public static Facebook instance { get { return theInstance; } }

    public void postMessageWithLinkAndLinkToImage(string message, string link, string linkName, string linkToImage, string caption, Action<string, object> completionHandler)
    {
        Debug.Log("Facebook: posted \"" + message + "\" link " + link + " (" + linkName + ") image " + linkToImage + " caption " + caption);
        // The handler runs inside this call with a null error and the result "posted", whereas the
        // real plug-in calls it when its request to Facebook completes.
        completionHandler(null, "posted");
    }

    public void postImage(byte[] image, string message, Action<string, object> completionHandler)
    {
        Debug.Log("Facebook: posted \"" + message + "\" with a " + image.Length + " byte image");
        completionHandler(null, "posted");
    }
}

public static class ResultLogger
{
    public static void logObject(object result)
    {
        Debug.Log(result);
    }
}

public static class TwitterAndroidManager
{
    public static event Action twitterInitializedEvent;
    public static event Action<string> loginDidSucceedEvent;

    internal static void initialized()
    {
        PluginEvents.Fire(twitterInitializedEvent);
    }

    internal static void loggedIn(string username)
    {
        PluginEvents.Fire(loginDidSucceedEvent, username);
    }
}

public static class TwitterAndroid
{
    static bool loggedIn;

    public static void init(string consumerKey, string consumerSecret)
    {
        Debug.Log("TwitterAndroid: init");
        TwitterAndroidManager.initialized();
    }

    public static bool isLoggedIn()
    {
        return loggedIn;
    }

    public static void showLoginDialog()
    {
        loggedIn = true;
        Debug.Log("TwitterAndroid: logged in");
        TwitterAndroidManager.loggedIn("player");
    }

    public static void logout()
    {
        loggedIn = false;
        Debug.Log("TwitterAndroid: logged out");
    }

    public static void postUpdateWithImage(string update, byte[] image)
    {
        Debug.Log("Twitter: posted \"" + update + "\" with a " + image.Length + " byte image");
    }
}
