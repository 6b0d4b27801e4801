/*
 * Wraps UnityEngine.Debug logging, line and ray drawing, and a simple assert. Each method has the
 * Conditional("UNITY_EDITOR") attribute, so calls to it are left out, argument expressions
 * included, wherever the UNITY_EDITOR symbol is not defined. isDebugBuild has no such attribute
 * and only forwards Debug.isDebugBuild.
 */
using System;
using UnityEngine;

public static class CDebug
{
    /// <summary>
    /// This property has no Conditional attribute, so unlike the methods below it exists and is
    /// evaluated in every build.
    /// </summary>
    public static bool isDebugBuild
    {
        get
        {
            return Debug.isDebugBuild;
        }
    }

    [System.Diagnostics.Conditional("UNITY_EDITOR")]
    public static void Log(object message)
    {
        Debug.Log(message);
    }

    [System.Diagnostics.Conditional("UNITY_EDITOR")]
    public static void Log(object message, UnityEngine.Object context)
    {
        Debug.Log(message, context);
    }

    [System.Diagnostics.Conditional("UNITY_EDITOR")]
    public static void LogError(object message)
    {
        Debug.LogError(message);
    }

    [System.Diagnostics.Conditional("UNITY_EDITOR")]
    public static void LogError(object message, UnityEngine.Object context)
    {
        Debug.LogError(message, context);
    }

    [System.Diagnostics.Conditional("UNITY_EDITOR")]
    public static void LogWarning(object message)
    {
        // Unlike Log, the message is turned into a string with ToString before it is passed on.
        Debug.LogWarning(message.ToString());
    }

    [System.Diagnostics.Conditional("UNITY_EDITOR")]
    public static void LogWarning(object message, UnityEngine.Object context)
    {
        Debug.LogWarning(message.ToString(), context);
    }

    [System.Diagnostics.Conditional("UNITY_EDITOR")]
    public static void DrawLine(Vector3 start, Vector3 end, Color color = default(Color), float duration = 0.0f, bool depthTest = true)
    {
        Debug.DrawLine(start, end, color, duration, depthTest);
    }

    [System.Diagnostics.Conditional("UNITY_EDITOR")]
    public static void DrawRay(Vector3 start, Vector3 dir, Color color = default(Color), float duration = 0.0f, bool depthTest = true)
    {
        Debug.DrawRay(start, dir, color, duration, depthTest);
    }

    [System.Diagnostics.Conditional("UNITY_EDITOR")]
    public static void Assert(bool condition)
    {
        if (!condition)
            throw new Exception();
    }
}
