/*
 * Static logging entry points for several colours and levels, called across the game, such as
 * MyDebug.LogRed. Every body is empty, so a call produces no output, though callers still build
 * their message arguments.
 */
using UnityEngine;

public class MyDebug : MonoBehaviour
{
    [HideInInspector]
    public bool Red;

    [HideInInspector]
    public static bool isRedOn;
    

    public static void Log(object message)
    {
    }

    public static void LogRed(object message)
    {
    }

    public static void LogBlue(object message)
    {
    }

    public static void LogGreen(object message)
    {
    }

    public static void LogYellow(object message)
    {
    }

    public static void LogTeal(object message)
    {
    }

    public static void LogPurple(object message)
    {
    }

    public static void LogWarning(object message)
    {
    }

    public static void LogError(object message)
    {
    }

    public static void LogPlugin(object message)
    {
    }
}
