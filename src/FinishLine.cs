using UnityEngine;

/// <summary>
/// Stands at the level's end; it is placed before Helix lays out the walls, which stop short of it.
/// </summary>
public sealed class FinishLine : Singleton<FinishLine> {
    private static float distance;

    public static float GetDistance() {
        return distance;
    }

    protected override void OnRefresh() {
        distance = Parameters.LEVEL_DISTANCE;
        transform.position = new Vector3(0, 0, distance);
    }
}
