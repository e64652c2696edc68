/// <summary>
/// Also the index of the sound's clip in AudioManager.
/// </summary>
public enum SoundType {
    WrongHit
}
