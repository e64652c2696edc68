// Stand-in for the Unity engine's value types and maths (UnityEngine): Vector3, Color, Rect,
// Mathf, Random, AnimationCurve and Time.
namespace UnityEngine {
    /// <summary>
    /// Value types and maths, kept to what the game uses. Color's == compares exactly here, where
    /// Unity allows a small tolerance. DeltaAngle gives -180 for a half turn, where Unity gives
    /// 180. Random.value never returns 1, though Unity's range includes it. A seed given to
    /// InitState drives System.Random, so it yields other numbers than Unity's generator for the
    /// same seed.
    /// </summary>
    public struct Vector3 {
        public float x, y, z;

        public Vector3(float x, float y, float z) {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 operator +(Vector3 a, Vector3 b) {
            return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        }

        public static Vector3 operator -(Vector3 a, Vector3 b) {
            return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        }
    }

    public struct Color {
        public float r, g, b, a;

        public static readonly Color white = new Color(1, 1, 1);

        public Color(float r, float g, float b, float a = 1) {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public static bool operator ==(Color left, Color right) {
            return left.r == right.r && left.g == right.g && left.b == right.b && left.a == right.a;
        }

        public static bool operator !=(Color left, Color right) {
            return !(left == right);
        }

        public override bool Equals(object other) {
            return other is Color color && this == color;
        }

        public override int GetHashCode() {
            return (r, g, b, a).GetHashCode();
        }
    }

    public struct Rect {
        public float x, y, width, height;

        public Rect(float x, float y, float width, float height) {
            this.x = x;
            this.y = y;
            this.width = width;
            this.height = height;
        }
    }

    public static class Mathf {
        public static float Cos(float f) {
            return (float) System.Math.Cos(f);
        }

        public static float Sin(float f) {
            return (float) System.Math.Sin(f);
        }

        public static float Abs(float f) {
            return System.Math.Abs(f);
        }

        public static int Min(int a, int b) {
            return System.Math.Min(a, b);
        }

        public static int RoundToInt(float f) {
            return (int) System.Math.Round(f);
        }

        public static int FloorToInt(float f) {
            return (int) System.Math.Floor(f);
        }

        public static float Lerp(float a, float b, float t) {
            return a + (b - a) * System.Math.Clamp(t, 0, 1);
        }

        public static float Repeat(float t, float length) {
            return t - (float) System.Math.Floor(t / length) * length;
        }

        /// <summary>
        /// The shortest difference between two angles, in [-180, 180).
        /// </summary>
        public static float DeltaAngle(float current, float target) {
            return Repeat(target - current + 180, 360) - 180;
        }
    }

    public static class Random {
        private static System.Random random = new System.Random();

        public static void InitState(int seed) {
            random = new System.Random(seed);
        }

        /// <summary>
        /// Max is excluded.
        /// </summary>
        public static int Range(int min, int max) {
            return max <= min ? min : random.Next(min, max);
        }

        public static float value {
            get {
                return (float) random.NextDouble();
            }
        }
    }

    public sealed class AnimationCurve {
        private readonly float timeStart, valueStart, timeEnd, valueEnd;

        private AnimationCurve(float timeStart, float valueStart, float timeEnd, float valueEnd) {
            this.timeStart = timeStart;
            this.valueStart = valueStart;
            this.timeEnd = timeEnd;
            this.valueEnd = valueEnd;
        }

        /// <summary>
        /// Flat at both ends: a smooth step, held outside the two keys.
        /// </summary>
        public static AnimationCurve EaseInOut(float timeStart, float valueStart, float timeEnd, float valueEnd) {
            return new AnimationCurve(timeStart, valueStart, timeEnd, valueEnd);
        }

        public float Evaluate(float time) {
            float t = System.Math.Clamp((time - timeStart) / (timeEnd - timeStart), 0, 1);
            return valueStart + (valueEnd - valueStart) * t * t * (3 - 2 * t);
        }
    }

    public static class Time {
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
    }
}
