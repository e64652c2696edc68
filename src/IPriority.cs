/// <summary>
/// Orders the items of a PriorityChain: lower first.
/// </summary>
public interface IPriority {
    int GetPriority();
}
