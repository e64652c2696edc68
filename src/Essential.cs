using UnityEngine;

/// <summary>
/// A singleton that no scene holds: Juice sets one up for each kind before the scene loads.
/// </summary>
public abstract class Essential<T> : Singleton<T> where T : Essential<T> {
    public static void Setup() {
        GameObject systemObject = new GameObject("SYSTEM_OBJECT " + typeof(T).Name);
        DontDestroyOnLoad(systemObject);
        systemObject.AddComponent<T>();
    }
}
