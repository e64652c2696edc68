/*
 * Holds the game's tuning in one static class: fixed constants, plus properties that compute a
 * fresh value on every read. Most computed values come from piecewise-linear tables keyed on the
 * current level (LevelDependant) or on the ball's Z (BallDistance), often one multiplied by the
 * other. Several also mix in Random.value, so reading a property twice can give two different
 * results, and callers should keep the value they read.
 */
using UnityEngine;

public static class Parameters {

    // Colors //
    public static readonly string[] COLOR_TEMPLATES = {
        "1EC6D6", //cyan
        "ff0080", //pink
        "f6df0e", //yellow
        "8c13fb"  //violet
    };
    public static readonly string[] FEVER_TEMPLATES = {
        "0000ff", //blue
        "ff8800", //orange
        "ff0000", //red
        "ff0000"  //red
    };

    // Helix //
    public const int   HELIX_SECTION_COUNT          = 100;
    /// <summary>
    /// Reciprocals of the values around them, kept by hand: 1/100 = 0.01 and 1/3.6 ≈ 0.2777778; 100
    /// sections of 3.6 degrees make a full 360-degree turn.
    /// </summary>
    public const float INVERSE_HELIX_SECTION_COUNT  = 0.01f;
    public const float HELIX_UNIT_ANGLE             = 3.6f;
    public const float INVERSE_HELIX_UNIT_ANGLE     = 0.2777778f;

    // Restarting Scene //
    public const float END_GAME_TRANSITION_SPEED        = 1.00f;
    public const float END_GAME_TRANSITION_OFFSET       = 2.00f;
    public const float DELAY_BETWEEN_LOSE_AND_RESTART   = 1.0f;
    public const float DELAY_BETWEEN_SUCCESS_AND_RESTART= 2.5f;
    public const float DELAY_BETWEEN_LOSE_AND_CONTINUE_POPUP = 1.0f;
    public static readonly AnimationCurve END_GAME_TRANSITION_CURVE = AnimationCurve.EaseInOut(0.00f, 0.00f, 1.00f, 1.00f);

    // Camera //
    public const float CAMERA_OFFSET                    = -2.95f;
    public const float CAMERA_HEIGHT                    = 2.20f;
    public const float CAMERA_ANGLE                     = 20.0f;
    public const float LOSE_CAMERA_SHAKE_AMPLITUDE      = 0.010f;
    public const float LOSE_CAMERA_SHAKE_FREQUENCY      =  40.0f;
    public const float LOSE_CAMERA_SHAKE_FADE_SPEED     =  0.020f;
    public const float BREAK_CAMERA_SHAKE_AMPLITUDE     = 0.005f;
    public const float BREAK_CAMERA_SHAKE_FREQUENCY     = 40.0f;
    public const float BREAK_CAMERA_SHAKE_FADE_SPEED    = 0.020f;
    public const float PERFECT_CAMERA_SHAKE_AMPLITUDE   = 0.007f;
    public const float PERFECT_CAMERA_SHAKE_FREQUENCY   = 40.0f;
    public const float PERFECT_CAMERA_SHAKE_FADE_SPEED  = 0.020f;

    // Swiping //
    public const float SWIPE_SENSITIVITY = 1.7f;

    // Ball //
    public static float LEVEL_DISTANCE { //in meters
        get {
            return _LEVEL_DISTANCE.Sample();
        }
    }
    /// <summary>
    /// Level speed times distance multiplier: at level 20 with the ball at Z 100 this is 7.0 × 1.15
    /// = 8.05, and past Z 200 the multiplier holds at 1.3.
    /// </summary>
    public static float SPEED {
        get {
            return _BALL_SPEED_BY_LEVEL.Sample() * _BALL_SPEED_DISTANCE_MULTIPLIER.Sample();
        }
    }
    public const float BALL_SIZE            = 0.175f;
    public const float HALF_TRAIL_WIDTH     = 0.05f;
    public const float TRAIL_RESOLUTION     = 1.00f;
    public const int   FEVER_TRIGGER        = 3;
    public const int   START_AT_LEVEL       = 1; //level indices start from 1!

    // Walls //
    public const float WALL_START_DISTANCE              = 7.000f;
    public const float WALL_END_DISTANCE_TO_FINISH_LINE = 4.000f;
    public const float WALL_THICKNESS                   = 0.200f;
    public const float WALL_THICKNESS_COLLISION_TOLERANCE = 0.03f;
    public const float BALL_COLLISION_SIZE_PERCENTAGE   = 0.1f; //percentage of 1.0f (true radius is used)
    public const float WALL_HEIGHT                      = 1.000f;
    public static float INTER_WALL_SPACE {
        get {
            return _INTER_WALL_SPACE_BY_LEVEL.Sample();
        }
    }
    /// <summary>
    /// Lerps from 1 toward the level's table value by a random fraction; that table is 1 at both of
    /// its keys, so this returns 1 at every level.
    /// </summary>
    public static float COLOR_WEIGHT {
        get {
            return Mathf.Lerp(1.00f, _COLOR_WALLS_QUARTER_SIZE_DIFFERENCE.Sample(), Random.value);
        }
    }
    public static int COLOR_COUNT { //min = 1, max = COLOR_TEMPLATES.Length
        get {
            // Example: level 6 gives 3 from the table, and at Z 200 the multiplier of 1.2 makes
            // 3.6, which rounds to 4 and stays within the four templates; at level 1 near Z 0 the
            // result is 2.
            return Mathf.Min(Mathf.RoundToInt(_COLOR_COUNT_BY_LEVEL.Sample() * _COLOR_COUNT_DISTANCE_MULTIPLIER.Sample()), COLOR_TEMPLATES.Length);
        }
    }
    public static float COLOR_CHANGE_PROBABILITY {
        get {
            return _COLOR_CHANGE_PROBABILITY_BY_LEVEL.Sample() * _COLOR_CHANGE_PROBABILITY_DISTANCE_MULTIPLIER.Sample();
        }
    }
    public static float WALL_STREAK_PROBABILITY {
        get {
            return _WALL_STREAK_PROBABILITY.Sample();
        }
    }
    /// <summary>
    /// A coin flip picks the sign, and the size lerps randomly between the level's min and max
    /// angles, so at level 1 the result lies in [-35, -20] or [20, 35].
    /// </summary>
    public static float WALL_STREAK_ANGLE {
        get {
            if (Random.value < 0.50f) {
                return Mathf.Lerp(_WALL_STREAK_MIN_ANGLE.Sample(), _WALL_STREAK_MAX_ANGLE.Sample(), Random.value);
            }
            else {
                return -Mathf.Lerp(_WALL_STREAK_MIN_ANGLE.Sample(), _WALL_STREAK_MAX_ANGLE.Sample(), Random.value);
            }
        }
    }
    /// <summary>
    /// Rounded random count between the two tables: 3 or 4 at level 1, 4 or 5 from level 20.
    /// </summary>
    public static int WALL_STREAK_COUNT {
        get {
            return Mathf.RoundToInt(Mathf.Lerp(_WALL_STREAK_MIN_COUNT.Sample(), _WALL_STREAK_MAX_COUNT.Sample(), Random.value));
        }
    }
    /// <summary>
    /// Lerp accepts its endpoints in either order, so at level 1 the result lies between 1.55 and
    /// 1.8.
    /// </summary>
    public static float WALL_STREAK_INTERVAL {
        get {
            return Mathf.Lerp(_WALL_STREAK_MIN_INTERVAL.Sample(), _WALL_STREAK_MAX_INTERVAL.Sample(), Random.value);
        }
    }
    /// <summary>
    /// These three distances share one scheme: a level table times a distance multiplier that falls
    /// from 1 at Z 0 to 0.9 (0.95 for BUMP_BUMP_DISTANCE) at Z 200, so gaps shrink as Z grows.
    /// </summary>
    public static float WALL_BUMP_DISTANCE {
        get {
            return _WALL_BUMP_DISTANCE_BY_LEVEL.Sample() * _WALL_BUMP_DISTANCE_DISTANCE_MULTIPLIER.Sample();
        }
    }
    public static float BUMP_WALL_DISTANCE {
        get {
            return _BUMP_WALL_DISTANCE_BY_LEVEL.Sample() * _BUMP_WALL_DISTANCE_DISTANCE_MULTIPLIER.Sample();
        }
    }
    public static float BUMP_BUMP_DISTANCE {
        get {
            return _BUMP_BUMP_DISTANCE_BY_LEVEL.Sample() * _BUMP_BUMP_DISTANCE_DISTANCE_MULTIPLIER.Sample();
        }
    }
    public static float SPINNER_PROBABILITY {
        get {
            return _SPINNER_PROBABILITY_BY_LEVEL.Sample() * _SPINNER_PROBABILITY_DISTANCE_MULTIPLIER.Sample();
        }
    }
    /// <summary>
    /// Weighted pick of 2, 3 or 4: at level 20 the weights 0.3, 0.4 and 0.3 give 2 when
    /// Random.value is below 0.3, 3 below 0.7, otherwise 4.
    /// </summary>
    public static int SPINNER_COLOR_COUNT {
        get {
            float w2 = _SPINNER_2_COLORS_WEIGHT.Sample();
            float w3 = _SPINNER_3_COLORS_WEIGHT.Sample();
            float w4 = _SPINNER_4_COLORS_WEIGHT.Sample();
            float w = w2 + w3 + w4;

            // All three weights are 0 through level 5, so this fallback returns 2 there; at level
            // 6 only the 2-color weight is nonzero, so the pick below still yields 2.
            if (w <= 0.0f) {
                return 2;
            }

            w *= Random.value;
            if (w < w2) {
                return 2;
            } else if (w < w2 + w3) {
                return 3;
            }
            return 4;
        }
    }
    /// <summary>
    /// Same weighted pick for walls: equal weights at level 1 give each count a third; at level 20
    /// the weights 0.2, 0.3 and 1.0 total 1.5, giving 2, 3 and 4 about 13%, 20% and 67% of the
    /// time.
    /// </summary>
    public static int WALL_COLOR_COUNT {
        get {
            float w2 = _WALL_2_COLORS_WEIGHT.Sample();
            float w3 = _WALL_3_COLORS_WEIGHT.Sample();
            float w4 = _WALL_4_COLORS_WEIGHT.Sample();
            float w = w2 + w3 + w4;

            if (w <= 0.0f) {
                return 2;
            }

            w *= Random.value;
            if (w < w2) {
                return 2;
            } else if (w < w2 + w3) {
                return 3;
            }
            return 4;
        }
    }

    // Perfect //
    public const float PERFECT_STAR_SIZE = 0.25f;
    public const float PERFECT_TOLERANCE = 14.0f; //distance between center of the wall and the ball, in Unity units
    public const float PERFECT_HEIGHT = 0.725f;

    // Vibrations //
    public const string WHITE_COLOR = "ffffff";
    public const Vibration VIBRATION_WHEN_LOSE                  = Vibration.Failure;
    public const Vibration VIBRATION_WHEN_WALL_BREAK            = Vibration.Heavy;
    public const Vibration VIBRATION_WHEN_PERFECT               = Vibration.Success;
    public const Vibration VIBRATION_WHEN_COLOR_CHANGES         = Vibration.Light;
    public const Vibration VIBRATION_WHEN_SWITCH_SETTINGS       = Vibration.Medium;
    public const Vibration VIBRATION_WHEN_LEVEL_COMPLETE        = Vibration.Success;

    // Progressive parameters (key, value pairs) //
    private static readonly LevelDependant _LEVEL_DISTANCE = new LevelDependant(1.0f, 80.0f, 2.0f, 100.0f, 20.0f, 200.0f, 100.0f, 250.0f);
    /// <summary>
    /// Each table is a list of key,value pairs whose keys must be distinct and ascending, because
    /// Sample scans segments left to right and each slope divides by a key gap. _LEVEL_DISTANCE
    /// above gives 80 at level 1, 144.4 at level 10 and 250 from level 100 on.
    /// </summary>
    private static readonly LevelDependant _BALL_SPEED_BY_LEVEL = new LevelDependant(1.0f, 5.9f, 20.0f, 7.0f, 100.0f, 7.5f);
    private static readonly BallDistance _BALL_SPEED_DISTANCE_MULTIPLIER = new BallDistance(0.0f, 1.0f, 200.0f, 1.3f);
    private static readonly LevelDependant _INTER_WALL_SPACE_BY_LEVEL = new LevelDependant(1.0f, 6.8f, 20.0f, 6.4f, 100.0f, 6.0f);
    private static readonly LevelDependant _COLOR_WALLS_QUARTER_SIZE_DIFFERENCE = new LevelDependant(1.0f, 1.0f, 1000000.0f, 1.0f);
    private static readonly LevelDependant _COLOR_COUNT_BY_LEVEL = new LevelDependant(1.0f, 2.0f, 2.0f, 2.0f, 3.0f, 3.0f, 6.0f, 3.0f, 7.0f, 4.0f);
    private static readonly BallDistance _COLOR_COUNT_DISTANCE_MULTIPLIER = new BallDistance(0.0f, 1.0f, 200.0f, 1.2f);
    private static readonly LevelDependant _COLOR_CHANGE_PROBABILITY_BY_LEVEL = new LevelDependant(1.0f, 0.0f, 2.0f, 0.14f, 20.0f, 0.24f, 100.0f, 0.26f);
    private static readonly BallDistance _COLOR_CHANGE_PROBABILITY_DISTANCE_MULTIPLIER = new BallDistance(0.0f, 1.0f, 200.0f, 1.0f);
    private static readonly LevelDependant _WALL_STREAK_PROBABILITY = new LevelDependant(1.0f, 0.0f, 2.0f, 0.0f, 3.0f, 0.12f, 20.0f, 0.13f);
    private static readonly LevelDependant _WALL_STREAK_MIN_ANGLE = new LevelDependant(1.0f, 20.0f, 20.0f, 35.0f);
    private static readonly LevelDependant _WALL_STREAK_MAX_ANGLE = new LevelDependant(1.0f, 35.0f, 20.0f, 45.0f);
    private static readonly LevelDependant _WALL_STREAK_MIN_COUNT = new LevelDependant(1.0f, 3.0f, 20.0f, 4.0f);
    private static readonly LevelDependant _WALL_STREAK_MAX_COUNT = new LevelDependant(1.0f, 4.0f, 20.0f, 5.0f);
    private static readonly LevelDependant _WALL_STREAK_MIN_INTERVAL = new LevelDependant(1.0f, 1.8f, 20.0f, 1.55f);
    private static readonly LevelDependant _WALL_STREAK_MAX_INTERVAL = new LevelDependant(1.0f, 1.55f, 20.0f, 1.35f);
    private static readonly LevelDependant _SPINNER_PROBABILITY_BY_LEVEL = new LevelDependant(1.0f, 0.0f, 5.0f, 0.0f, 6.0f, 0.22f, 20.0f, 0.33f);
    private static readonly BallDistance _SPINNER_PROBABILITY_DISTANCE_MULTIPLIER = new BallDistance(0.0f, 1.0f, 200.0f, 1.0f);
    private static readonly LevelDependant _SPINNER_2_COLORS_WEIGHT = new LevelDependant(1.0f, 0.0f, 5.0f, 0.0f, 6.0f, 1.0f, 20.0f, 0.3f);
    private static readonly LevelDependant _SPINNER_3_COLORS_WEIGHT = new LevelDependant(1.0f, 0.0f, 7.0f, 0.0f, 8.0f, 1.0f, 20.0f, 0.4f);
    private static readonly LevelDependant _SPINNER_4_COLORS_WEIGHT = new LevelDependant(1.0f, 0.0f, 10.0f, 0.0f, 11.0f, 1.0f, 20.0f, 0.3f);
    private static readonly LevelDependant _WALL_2_COLORS_WEIGHT = new LevelDependant(1.0f, 1.0f, 20.0f, 0.2f);
    private static readonly LevelDependant _WALL_3_COLORS_WEIGHT = new LevelDependant(1.0f, 1.0f, 20.0f, 0.3f);
    private static readonly LevelDependant _WALL_4_COLORS_WEIGHT = new LevelDependant(1.0f, 1.0f, 20.0f, 1.0f);
    private static readonly LevelDependant _WALL_BUMP_DISTANCE_BY_LEVEL = new LevelDependant(1.0f, 6.0f, 5.0f, 6.0f, 6.0f, 4.5f, 20.0f, 3.4f);
    private static readonly BallDistance _WALL_BUMP_DISTANCE_DISTANCE_MULTIPLIER = new BallDistance(0.0f, 1.0f, 200.0f, 0.9f);
    private static readonly LevelDependant _BUMP_WALL_DISTANCE_BY_LEVEL = new LevelDependant(1.0f, 7.0f, 5.0f, 7.0f, 6.0f, 5.0f, 20.0f, 3.4f);
    private static readonly BallDistance _BUMP_WALL_DISTANCE_DISTANCE_MULTIPLIER = new BallDistance(0.0f, 1.0f, 200.0f, 0.9f);
    private static readonly LevelDependant _BUMP_BUMP_DISTANCE_BY_LEVEL = new LevelDependant(1.0f, 3.0f, 20.0f, 2.2f);
    private static readonly BallDistance _BUMP_BUMP_DISTANCE_DISTANCE_MULTIPLIER = new BallDistance(0.0f, 1.0f, 200.0f, 0.95f);

    // Quick way of defining progressive parameters //
    private abstract class Progressive {

        /// <summary>
        /// After construction leftKey and leftValue hold the first pair and rightValue the last,
        /// which Sample returns below and above the table; rightKey is only scratch.
        /// </summary>
        private readonly int leftKey, rightKey;
        private readonly float leftValue, rightValue;
        protected abstract float value { get; }

        /// <summary>
        /// _levels[i] is the right key of segment i, and _coefs[i] and _constants[i] describe that
        /// segment's line.
        /// </summary>
        private readonly int _count;
        private readonly int[] _levels;
        private readonly float[] _coefs;
        private readonly float[] _constants;

        /// <summary>
        /// Takes an even-length list of key,value pairs and precomputes one line for each pair of
        /// neighbours; keys are rounded to int, so a fractional key acts as the nearest whole
        /// number.
        /// </summary>
        public Progressive(params float[] values) {
            leftKey = Mathf.RoundToInt(values[0]);
            leftValue = values[1];

            // One segment fewer than pairs: 8 values make 4 pairs and 3 segments.
            _count = values.Length / 2 - 1;
            _levels = new int[_count];
            _coefs = new float[_count];
            _constants = new float[_count];

            for (int i = 0; i < _count; i++) {
                rightKey = Mathf.RoundToInt(values[i * 2 + 2]);
                rightValue = values[i * 2 + 3];
                
                _levels[i] = rightKey;

                //f(key) = coef * key + constant
                float coef = (rightValue - leftValue) / (rightKey - leftKey);
                // Intercept so the line passes through the left point; (2,100) to (20,200) gives
                // coef 100/18 ≈ 5.556 and constant ≈ 88.89.
                float constant = leftValue - leftKey * coef;

                _coefs[i] = coef;
                _constants[i] = constant;

                leftKey = rightKey;
                leftValue = rightValue;
            }
            // The loop moved leftKey and leftValue to the last pair, so they are reset to the
            // first pair for Sample's lower clamp.
            leftKey = Mathf.RoundToInt(values[0]);
            leftValue = values[1];
        }

        /// <summary>
        /// Reads the key once and returns the first value below the first key. Otherwise it uses
        /// the first segment whose right key exceeds the key, and the last value at or past the
        /// last key. At an inner key such as 20 the next segment is used, and it gives the same
        /// value because the segments meet there.
        /// </summary>
        public float Sample() {
            float value = this.value;
            if (value < leftKey) {
                return leftValue;
            }
            for (int i = 0; i < _count; i++) {
                if (value < _levels[i]) {
                    return value * _coefs[i] + _constants[i];
                }
            }
            return rightValue;
        }

    }

    /// <summary>
    /// Samples against Ball.GetZ(); every table of this kind here spans keys 0 to 200.
    /// </summary>
    private sealed class BallDistance : Progressive {

        public BallDistance(params float[] values) : base(values) {}

        protected override float value {
            get {
                return Ball.GetZ();
            }
        }
    }

    /// <summary>
    /// Samples against Level.Get(), so each table is read at the current level.
    /// </summary>
    private sealed class LevelDependant : Progressive {

        public LevelDependant(params float[] values) : base(values) {}

        protected override float value {
            get {
                return Level.Get();
            }
        }
    }

}
