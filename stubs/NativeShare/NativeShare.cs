// Stand-in for NativeShare (the phone's share sheet).
using UnityEngine;

/// <summary>The share sheet: logs the file and texts it would share.</summary>
public static class NativeShare
{
    public static void Share(string body, string filePath, string url, string subject, string mimeType, bool chooser, string chooserText)
    {
        Debug.Log("NativeShare: file " + filePath + " (" + mimeType + "), body \"" + body + "\", subject \"" + subject
            + "\", url \"" + url + "\", chooser " + chooser + " \"" + chooserText + "\"");
    }
}
