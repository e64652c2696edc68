using UnityEngine.UI;

/// <summary>
/// A singleton on a Button, whose clicks call OnClick.
/// </summary>
public abstract class SingletonButton<T> : Singleton<T> where T : SingletonButton<T> {
    protected override void Awake() {
        base.Awake();
        GetComponent<Button>().onClick.AddListener(OnClick);
    }

    protected abstract void OnClick();
}
