/*
 * Wraps Unity's Debug logging and line drawing so that each call returns immediately unless
 * Debug.isDebugBuild is true. When it is true, the arguments are passed straight through to
 * UnityEngine.Debug.
 */
using UnityEngine;

public static class CDebug
{
    /// <summary>
    /// Only the call is skipped, so any string building the caller does for message still runs in
    /// non-debug builds.
    /// </summary>
    public static void Log(object message, Object context = null)
    {
        if (!Debug.isDebugBuild) {
            return;
        }
        UnityEngine.Debug.Log(message, context);
    }
    public static void LogWarning(object message, Object context = null)
    {
        if (!Debug.isDebugBuild) {
            return;
        }
        UnityEngine.Debug.LogWarning(message, context);
    }
    public static void LogError(object message, Object context = null)
    {
        if (!Debug.isDebugBuild) {
            return;
        }
        UnityEngine.Debug.LogError(message, context);
    }

    /// <summary>
    /// depthTest defaults to false, so the line is not hidden by geometry closer to the camera.
    /// </summary>
    public static void DrawLine(Vector3 start, Vector3 end, Color color = default(Color), float duration = 0f, bool depthTest = false)
    {
        if (!Debug.isDebugBuild) {
            return;
        }
        UnityEngine.Debug.DrawLine(start, end, color, duration, depthTest);
    }
    public static void DrawRay(Vector3 start, Vector3 dir, Color color = default(Color), float duration = 0f, bool depthTest = false)
    {
        if (!Debug.isDebugBuild) {
            return;
        }
        UnityEngine.Debug.DrawRay(start, dir, color, duration, depthTest);
    }
}
