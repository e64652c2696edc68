using UnityEngine;

/// <summary>
/// One ring of the helix: HELIX_SECTION_COUNT sections of HELIX_UNIT_ANGLE degrees, each a colour
/// or a hole (null). A colour switch has no sections and gives the ball its colour.
/// </summary>
public sealed class Wall : Recyclable<Wall> {
    public enum CollisionType { None, Hole, RightColor, WrongColor }

    private readonly Color?[] sections = new Color?[Parameters.HELIX_SECTION_COUNT];
    private bool colorSwitch;
    private Color ballColor;
    /// <summary>
    /// The middle of the ball colour's arc, in degrees of the wall.
    /// </summary>
    private float perfectAngle;
    private ColorBump bump;
    private PerfectStar star;

    // Public

    public void SetZ(float z) {
        transform.position = new Vector3(0, 0, z);
    }

    /// <summary>
    /// Turns the wall to a random angle, which it returns, and lays its sections: no colors make a
    /// colour switch to ballColor; a spinner has a white blade a colour, with holes of the same size
    /// between; else each colour is one arc, sized by COLOR_WEIGHT.
    /// </summary>
    public float Populate(Color[] colors, Color ballColor, bool spinner, bool chained) {
        float alpha = Random.value * 360;
        transform.eulerAngles = new Vector3(0, 0, alpha);
        this.ballColor = ballColor;
        colorSwitch = colors == null;

        if (colorSwitch) {
            bump = ColorBump.Get();
            bump.transform.position = transform.position;
            ObjectHider.i.myColorBump.Add(bump);
            return alpha;
        }

        // Arc k runs from edges[k] to edges[k + 1], in weights.
        float[] edges = new float[colors.Length + 1];

        for (int k = 0; k < colors.Length; k++) {
            edges[k + 1] = edges[k] + (spinner ? 1 : Parameters.COLOR_WEIGHT);
        }

        float total = edges[colors.Length];

        for (int k = 0; k < colors.Length; k++) {
            if (!spinner && colors[k] == ballColor) {
                perfectAngle = (edges[k] + edges[k + 1]) * 180 / total;
            }
        }

        int arc = 0;

        for (int s = 0; s < Parameters.HELIX_SECTION_COUNT; s++) {
            float at = (s + 0.5f) * Parameters.INVERSE_HELIX_SECTION_COUNT * total;

            while (at > edges[arc + 1]) {
                arc++;
            }

            // A spinner's arc is a blade, then a hole of the same size.
            bool hole = spinner && at - edges[arc] > 0.5f;
            sections[s] = hole ? (Color?) null : colors[arc];
        }

        return alpha;
    }

    /// <summary>
    /// Turns a wall of a streak to the given world angle.
    /// </summary>
    public void Chain(float angle, int index) {
        transform.eulerAngles = new Vector3(0, 0, angle);
    }

    /// <summary>
    /// None until the ball reaches the wall; then what the ball meets at its fixed angle, world
    /// angle 0.
    /// </summary>
    public CollisionType Collides(float z) {
        if (z < transform.position.z) {
            return CollisionType.None;
        }

        if (colorSwitch) {
            Neuron.ColorChanged(ballColor);
            return CollisionType.Hole;
        }

        float angle = 360 - transform.eulerAngles.z;
        Color? section = sections[Mathf.FloorToInt(angle * Parameters.INVERSE_HELIX_UNIT_ANGLE) % Parameters.HELIX_SECTION_COUNT];

        if (section == null) {
            return CollisionType.Hole;
        }

        if (section.Value != ballColor) {
            return CollisionType.WrongColor;
        }

        if (Mathf.Abs(Mathf.DeltaAngle(angle, perfectAngle)) <= Parameters.PERFECT_TOLERANCE) {
            star = PerfectStar.Get();
            star.transform.position = transform.position;
            ObjectHider.i.myPerfectStars.Add(star);
            GameCamera.Shake(Parameters.PERFECT_CAMERA_SHAKE_AMPLITUDE, Parameters.PERFECT_CAMERA_SHAKE_FREQUENCY, Parameters.PERFECT_CAMERA_SHAKE_FADE_SPEED);
            Device.Vibrate(Parameters.VIBRATION_WHEN_PERFECT, true);
        }

        return CollisionType.RightColor;
    }

    // Private

    /// <summary>
    /// A killed wall takes the switch mark and the star it placed with it.
    /// </summary>
    protected override void OnDisabled() {
        if (bump != null) {
            bump.Kill();
            bump = null;
        }

        if (star != null) {
            star.Kill();
            star = null;
        }
    }
}
