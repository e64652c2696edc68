/// <summary>
/// The game shows no translated text yet, so there is nothing to load.
/// </summary>
public static class Translator {
    public static void Load() {
    }
}
