/*
 * Offers logging methods for several colours and levels, plus two flags hidden in the Inspector.
 * Log and LogRed are instance methods and the rest are static. Every body is empty, so a call has
 * no effect.
 */
using UnityEngine;

public class Debugger : MonoBehaviour
{
    [HideInInspector]
    public bool Red;

    [HideInInspector]
    public bool isRedOn;

    public void Log(object message)
    {
    }

    public void LogRed(object message)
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
