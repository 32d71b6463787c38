/*
 * Wraps device vibration behind a stored on/off preference. It calls an Android plugin object when
 * one could be created and otherwise falls back to Unity's handheld vibration.
 */
using UnityEngine;

public static class Vibration
{
    static AndroidJavaClass unityPlayerClass;
    static AndroidJavaObject unityActivity;
    static AndroidJavaObject vibrator;

    public static bool allowVibration = true;

    static Vibration()
    {
        // GetInt returns 0 for a missing key, so vibration stays off until the preference is saved
        // as 1.
        allowVibration = PlayerPrefs.GetInt("vibEffect") == 1;

        // Any exception is swallowed, which leaves vibrator null and selects the fallback in
        // Vibrate.
        try
        {
            unityPlayerClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            unityActivity = unityPlayerClass.GetStatic<AndroidJavaObject>("currentActivity");
            vibrator = new AndroidJavaObject("com.vibplugin.gop.vibplugin.vib_plugin");
        }
        catch (System.Exception) { }
    }

    public static void Vibrate(int milliseconds)
    {
        if (!allowVibration)
            return;

        if (vibrator != null)
            vibrator.Call("Vib", unityActivity, milliseconds * 3);
        else
            Handheld.Vibrate();
    }
    /// <summary>
    /// Ignores allowVibration, always uses 100, and does nothing when the plugin is missing.
    /// </summary>
    public static void OnVib()
    {
        try
        {
            if (vibrator != null)
                vibrator.Call("Vib", unityActivity, 100);
        }
        catch (System.Exception)
        {
        }
    }
}
