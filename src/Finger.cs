using UnityEngine;

/// <summary>
/// The player's finger: a touch taps the game's neurons.
/// </summary>
public sealed class Finger : Essential<Finger> {
    private void Update() {
        if (Input.GetMouseButtonDown(0)) {
            Neuron.Tap();
        }
    }

    public static bool IsPressing() {
        return Input.GetMouseButton(0);
    }
}
