using System;

/// <summary>
/// Runs a downloader's own post-processing; a failure there is logged and does not keep the
/// caller's completion callback from running.
/// </summary>
public static class CoroutineHelper
{
    public static void Invoke(Action action)
    {
        if (action == null)
        {
            return;
        }
        try
        {
            action();
        }
        catch (Exception e)
        {
            UnityEngine.Debug.LogException(e);
        }
    }
}
