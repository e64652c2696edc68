/// <summary>
/// One run of the ball down a level, from the tap that starts it to its end.
/// </summary>
public sealed class Run {
    public bool success;
}
