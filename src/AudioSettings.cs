using UnityEngine;

public static class AudioSettings {
    private static bool hasSoundOn;

    /// <summary>
    /// Saved as HasSoundOn (1 or 0), which SoundSettingBtn reads back on the next start.
    /// </summary>
    public static bool HasSoundOn {
        get {
            return hasSoundOn;
        }
        set {
            hasSoundOn = value;
            PlayerPrefs.SetInt("HasSoundOn", value ? 1 : 0);
        }
    }
}
