using UnityEngine;

public static class Device {
    public static void Log(string message) {
        Debug.Log(message);
    }

    /// <summary>
    /// The kind is logged; the engine has no haptic kinds, so with fallback the plain vibration
    /// plays instead.
    /// </summary>
    public static void Vibrate(Vibration vibration, bool fallback) {
        Log("Vibrate " + vibration);

        if (fallback) {
            Handheld.Vibrate();
        }
    }
}
