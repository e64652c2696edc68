/*
 * Toggle button for game sound: Awake loads the saved "HasSoundOn" flag into AudioSettings, each
 * click flips it, and SyncUI shows exactly one of two icons to match.
 */
using UnityEngine;
using UnityEngine.UI;

public class SoundSettingBtn : SingletonButton<SoundSettingBtn>
{
    Image onIcon;
    Image offIcon;

    protected override void Awake()
    {
        base.Awake();

        // Both icons sit under the first child, index 0 for on and index 1 for off.
        onIcon = transform.GetChild(0).GetChild(0).GetComponent<Image>();
        offIcon = transform.GetChild(0).GetChild(1).GetComponent<Image>();

        // A missing key defaults to 1, so sound starts on.
        int isSoundOn = PlayerPrefs.GetInt("HasSoundOn", 1);
        AudioSettings.HasSoundOn = isSoundOn == 1;
        SyncUI();
    }

    protected override void OnClick()
    {
        AudioSettings.HasSoundOn = !AudioSettings.HasSoundOn;

        SyncUI();
    }

    void SyncUI()
    {
        if (AudioSettings.HasSoundOn)
        {
            onIcon.enabled = true;
            offIcon.enabled = false;
        }
        else
        {
            onIcon.enabled = false;
            offIcon.enabled = true;
        }
    }
}
