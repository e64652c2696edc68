/// <summary>
/// A neuron of which the scene holds one, reached through i once it is awake.
/// </summary>
public abstract class Singleton<T> : Neuron where T : Singleton<T> {
    public static T i;

    protected override void Awake() {
        base.Awake();
        i = (T) this;
    }
}
