using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Base of every object that hears the game's events. Live neurons hear each event in ascending
/// priority, enabled or not.
/// </summary>
public abstract class Neuron : MonoBehaviour, IPriority {
    private static readonly PriorityChain<Neuron> neurons = new PriorityChain<Neuron>();
    private static Run currentRun;
    /// <summary>
    /// started: a run began since the last refresh; running: it has not ended yet.
    /// </summary>
    private static bool started, running;

    protected virtual void Awake() {
        neurons.Add(this);
    }

    private void OnDestroy() {
        neurons.Remove(this);
    }

    public virtual int GetPriority() {
        return 0;
    }

    // Public

    /// <summary>
    /// The last run started; kept through a refresh.
    /// </summary>
    public static Run GetCurrentRun() {
        return currentRun;
    }

    /// <summary>
    /// A new level is laid out.
    /// </summary>
    public static void Refresh() {
        started = false;
        running = false;
        Broadcast(neuron => neuron.OnRefresh());
    }

    /// <summary>
    /// The finger went down; the first tap since the last refresh starts a run.
    /// </summary>
    public static void Tap() {
        Broadcast(neuron => neuron.OnTap());

        if (!started) {
            started = true;
            running = true;
            currentRun = new Run();
            Broadcast(neuron => neuron.OnStartRun(currentRun));
        }
    }

    public static void EndRun(bool success) {
        if (!running) {
            return;
        }

        running = false;
        currentRun.success = success;
        Broadcast(neuron => neuron.OnEndRun());
    }

    public static void ColorChanged(Color color) {
        Broadcast(neuron => neuron.OnColorChanged(color));
    }

    public static void WallBroken() {
        Broadcast(neuron => neuron.OnWallBroken());
    }

    // Private

    private static void Broadcast(Action<Neuron> hook) {
        foreach (Neuron neuron in new List<Neuron>(neurons)) {
            hook(neuron);
        }
    }

    protected virtual void OnRefresh() {
    }

    protected virtual void OnTap() {
    }

    protected virtual void OnStartRun(Run run) {
    }

    protected virtual void OnEndRun() {
    }

    protected virtual void OnColorChanged(Color color) {
    }

    protected virtual void OnWallBroken() {
    }

    /// <summary>
    /// Declared for Helix; nothing offers a continue yet, so nothing broadcasts it.
    /// </summary>
    protected virtual void OnContinue() {
    }
}
