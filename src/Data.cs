using UnityEngine;

public static class Data {
    /// <summary>
    /// Drops every saved value: level, flags, cohort and settings.
    /// </summary>
    public static void Reset() {
        PlayerPrefs.DeleteAll();
    }
}
