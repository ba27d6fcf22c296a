//* @file                   DebugLogger.cs
//* @brief                  This class writes the game's log messages.
//* @date                   13-Dec-2026

using System.Diagnostics;
using Object = UnityEngine.Object;

/// <summary>
/// This class writes the game's log messages: debug ones in debug builds only, retail ones always.
/// </summary>
public static class DebugLogger
{
    [Conditional("DEBUG")]
    public static void LogDebug(string message, Object context = null)
    {
        LogRetail(message, string.Empty, context);
    }

    [Conditional("DEBUG")]
    public static void LogDebug(string message, string tag, Object context = null)
    {
        LogRetail(message, tag, context);
    }

    public static void LogRetail(string message, Object context = null)
    {
        LogRetail(message, string.Empty, context);
    }

    /// <summary>
    /// Logs the message, after its tag when there is one.
    /// </summary>
    public static void LogRetail(string message, string tag, Object context = null)
    {
        UnityEngine.Debug.Log(string.IsNullOrEmpty(tag) ? message : "[" + tag + "] " + message);
    }
}
