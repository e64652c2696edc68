using UnityEngine;

/// <summary>
/// Plays the game's sounds through the AudioSource on its object, while sound is on.
/// </summary>
public class AudioManager : MonoBehaviour {
    public static AudioManager Instanse;

    /// <summary>
    /// One clip a SoundType, in its order.
    /// </summary>
    [SerializeField] private AudioClip[] clips;
    private AudioSource source;

    private void Awake() {
        Instanse = this;
        source = GetComponent<AudioSource>();
    }

    public void PlayAudio(SoundType sound) {
        if (AudioSettings.HasSoundOn) {
            source.PlayOneShot(clips[(int) sound]);
        }
    }
}
