using UnityEngine;

/// <summary>
/// Rolls down the helix during a run, meets the front wall each frame and ends the run on a
/// wrong colour or at the finish line.
/// </summary>
public sealed class Ball : Singleton<Ball> {
    /// <summary>
    /// While Helix lays out a level, GetZ gives the wall being placed, so that distance parameters
    /// are read there.
    /// </summary>
    public static bool simulateWhileGenerating;
    private static Color color;
    private float z;
    private bool rolling;

    // Public

    public static float GetZ() {
        return simulateWhileGenerating ? Helix.GetGenerationZ() : i.z;
    }

    public static Color GetColor() {
        return color;
    }

    // Private

    protected override void OnRefresh() {
        rolling = false;
        z = 0;
        transform.position = new Vector3(0, 0, z);
    }

    protected override void OnStartRun(Run run) {
        rolling = true;
    }

    protected override void OnEndRun() {
        rolling = false;

        if (Neuron.GetCurrentRun().success) {
            Invoke("Restart", Parameters.DELAY_BETWEEN_SUCCESS_AND_RESTART);
        }
        else {
            Invoke("Restart", Parameters.DELAY_BETWEEN_LOSE_AND_RESTART);
        }
    }

    protected override void OnColorChanged(Color color) {
        Ball.color = color;
    }

    protected override void OnWallBroken() {
        Hit.Get().transform.position = transform.position;
        PointsDisplay points = PointsDisplay.Get();
        points.SetText("+1");
        points.transform.position = transform.position;
        GameCamera.Shake(Parameters.BREAK_CAMERA_SHAKE_AMPLITUDE, Parameters.BREAK_CAMERA_SHAKE_FREQUENCY, Parameters.BREAK_CAMERA_SHAKE_FADE_SPEED);
        Device.Vibrate(Parameters.VIBRATION_WHEN_WALL_BREAK, true);
    }

    private void Update() {
        if (!rolling) {
            return;
        }

        z += Parameters.SPEED * Time.deltaTime;
        transform.position = new Vector3(0, 0, z);

        if (Helix.Collides(z)) {
            Neuron.EndRun(false);
        }
        else if (z >= FinishLine.GetDistance()) {
            Neuron.EndRun(true);
        }
    }

    private void Restart() {
        GameCamera.InitiateRefresh();
    }
}
