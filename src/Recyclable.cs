using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Pooled objects of one kind. Get reuses a killed one, else clones the prefab named after the
/// kind; Kill returns it to the pool, once a life.
/// </summary>
public abstract class Recyclable<T> : MonoBehaviour where T : Recyclable<T> {
    private static readonly Pool<T> pool = new Pool<T>();
    private static readonly List<T> alive = new List<T>();
    private bool killed;

    // Public

    public static T Get() {
        T item = pool.IsEmpty() ? Instantiate(Resources.Load<T>(typeof(T).Name)) : pool.Pop();
        item.killed = false;
        item.enabled = true;
        alive.Add(item);
        item.OnEnabled();
        return item;
    }

    public void Kill() {
        if (killed) {
            return;
        }

        killed = true;
        enabled = false;
        alive.Remove((T) this);
        OnDisabled();
        pool.Add((T) this);
    }

    public static void KillAll() {
        foreach (T item in alive.ToArray()) {
            item.Kill();
        }
    }

    // Private

    protected virtual void Awake() {
    }

    protected virtual void OnEnabled() {
    }

    protected virtual void OnDisabled() {
    }
}
