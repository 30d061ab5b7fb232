// Stand-in for the Android native plug-in's AndroidSocialGate and AndroidMessage (not served by any registry):
// share intents, mail and dialogs are logged.
using UnityEngine;

public static class AndroidSocialGate
{
    public static void StartShareIntent(string caption, string message, Texture2D texture, string packageNamePattern)
    {
        Debug.Log("Android: share \"" + caption + "\": " + message);
    }

    public static void SendMail(string caption, string message, string subject, string recipients, Texture2D texture)
    {
        Debug.Log("Android: mail \"" + subject + "\" to " + recipients);
    }
}

public class AndroidMessage
{
    public static AndroidMessage Create(string title, string message)
    {
        Debug.Log("Android: dialog \"" + title + "\": " + message);
        return new AndroidMessage();
    }
}
