/*
 * Turns the helix around z from horizontal drags, with inertia after release, and builds each
 * level's walls on refresh. Walls wait in `walls` in spawn order. Collides checks the ball's z
 * only against the front wall. A wall the ball gets past moves to passedWalls, and those are
 * killed on the next right-color hit, on continue, or through KillPassedWall. Dragging works only
 * between OnStartRun and OnEndRun. On refresh the component is disabled until the next run starts.
 */
using System.Collections.Generic;
using UnityEngine;

public sealed class Helix : Singleton<Helix> {
    /// <summary>
    /// Walls ahead of the ball in spawn order, nearest first; Collides only inspects the front.
    /// </summary>
    private static readonly Queue<Wall> walls = new Queue<Wall>();
    /// <summary>
    /// Walls the ball has already got past, held until the next right-color hit, a continue, or
    /// KillPassedWall.
    /// </summary>
    private static readonly Queue<Wall> passedWalls = new Queue<Wall>();

    /// <summary>
    /// maniable gates drag input between OnStartRun and OnEndRun; lastDeltaAngle doubles as the
    /// coasting velocity after release.
    /// </summary>
    private bool maniable;
    private float angle, lastDeltaAngle, lastTouchX;
    /// <summary>
    /// Running spawn position during GenerateLevel; afterwards it holds the last spawn z, read
    /// through GetGenerationZ.
    /// </summary>
    private static float z;

    public override int GetPriority() {
        return 1;
    }

    protected override void Awake() {
        base.Awake();
    }

    protected override void OnStartRun(Run run) {
        enabled = true;
        maniable = true;
    }

    protected override void OnEndRun() {
        maniable = false;
    }

    protected override void OnRefresh() {
        enabled = false;
        GenerateLevel();
    }

    protected override void OnTap() {
        lastTouchX = GetMouseX();
    }

    private void Update() {
        if (maniable && Finger.IsPressing()) {
            float currentX = GetMouseX();
            // Delta is a fraction of the screen width: a full-width swipe turns the target by 360
            // × SWIPE_SENSITIVITY degrees.
            lastDeltaAngle = lastTouchX - currentX;
            angle += lastDeltaAngle * 360 * Parameters.SWIPE_SENSITIVITY;
            lastTouchX = currentX;
        }
        else if (lastDeltaAngle != 0) {
            // Inertia: with no drag, the last delta loses 5 × deltaTime of itself each frame, so
            // the spin coasts down.
            lastDeltaAngle -= lastDeltaAngle * 5 * Time.deltaTime;
            angle += lastDeltaAngle * 360 * Parameters.SWIPE_SENSITIVITY;
        }

        float currentZ = transform.eulerAngles.z;

        // Keeps the target within 360 degrees of the current rotation so the easing below does not
        // spin through extra turns: current 10 and target 500 become target 140.
        while (angle - currentZ > 360) {
            angle -= 360;
        }

        while (currentZ - angle > 360) {
            angle += 360;
        }

        // Eases 20 × deltaTime of the remaining gap per frame, then wraps the result into the
        // 0–360 range for eulerAngles.
        currentZ += (angle - currentZ) * 20 * Time.deltaTime;

        while (currentZ > 360) {
            currentZ -= 360;
        }

        while (currentZ < 0) {
            currentZ += 360;
        }

        transform.eulerAngles = new Vector3(0, 0, currentZ);
    }

    private float GetMouseX() {
        return Input.mousePosition.x / Screen.width;
    }

    public static float GetGenerationZ() {
        return z;
    }

    private void GenerateLevel() {
        // Empties every tracking list and queue and calls Wall.KillAll before building, so nothing
        // from the previous level stays queued.
        ObjectHider.i.myPerfectStars.Clear();
        ObjectHider.i.myColorBump.Clear();
        ObjectHider.i.myWalles.Clear();
        walls.Clear();
        passedWalls.Clear();
        Wall.KillAll();
        // This flag stays set only while the level is being built and is cleared at the end.
        Ball.simulateWhileGenerating = true;
        float gap = Parameters.INTER_WALL_SPACE;
        // Starts one gap early so the first step of one gap lands on WALL_START_DISTANCE. Bound is
        // also one gap short, so such a step after the last check stays before the finish margin.
        z = Parameters.WALL_START_DISTANCE - gap;
        float bound = FinishLine.GetDistance() - Parameters.WALL_END_DISTANCE_TO_FINISH_LINE - gap;
        Color[] colorBag = Level.SampleTemplate(Parameters.COLOR_COUNT);
        Color prevColor = colorBag[Random.Range(0, colorBag.Length)];
        // The opening color is announced before any wall is built.
        Neuron.ColorChanged(prevColor);
        int lastPattern = -1;
        int lastSpinner = -1;

        while (z < bound) {
            // Color-change entry: allowed only right after a wall (lastPattern 0) or after one or
            // two earlier entries (1, 2). So it never comes first, at most three come in a row,
            // and room for one more gap is needed.
            if (lastPattern > -1 && lastPattern < 3 && z + gap < bound && Random.value < Parameters.COLOR_CHANGE_PROBABILITY) {
                // Spacing depends on what came before: BUMP_BUMP_DISTANCE after another
                // color-change entry, WALL_BUMP_DISTANCE after a wall.
                z += lastPattern > 0 ? Parameters.BUMP_BUMP_DISTANCE : Parameters.WALL_BUMP_DISTANCE;
                colorBag = Level.SampleTemplate(Parameters.COLOR_COUNT);
                Color nextColor = colorBag[Random.Range(0, colorBag.Length)];

                // Redraws from the fresh sample until the new color differs from the current one.
                while (nextColor == prevColor) {
                    nextColor = colorBag[Random.Range(0, colorBag.Length)];
                }

                prevColor = nextColor;
                Wall wall = SpawnWall(z);
                // Populated with no colors, only the new color, and queued like a wall so Collides
                // meets it in order.
                wall.Populate(null, prevColor, false, false);
                walls.Enqueue(wall);
                ++lastPattern;
            }
            else {
                z += lastPattern > 0 ? Parameters.BUMP_WALL_DISTANCE : gap;
                // A spinner is allowed only after a normal wall or a single spinner (lastSpinner 0
                // or 1), with room left. So the first wall is never a spinner and at most two come
                // in a row.
                bool spinner = lastSpinner < 2 && lastSpinner >= 0 && z + gap < bound && Random.value < Parameters.SPINNER_PROBABILITY;
                Color[] colors;

                if (spinner) {
                    int count = Parameters.SPINNER_COLOR_COUNT;
                    colors = new Color[count];

                    // Every spinner segment gets the same white color.
                    for (int i = 0; i < count; i++) {
                        colors[i] = Utility.HexToColor(Parameters.WHITE_COLOR);
                    }

                    ++lastSpinner;
                }
                else {
                    // A partial Fisher–Yates shuffle of colorBag picks count distinct colors and
                    // reorders the bag in place.
                    int count = Mathf.Min(Parameters.WALL_COLOR_COUNT, colorBag.Length);
                    colors = new Color[count];
                    bool rightDown = false;

                    for (int i = 0; i < count; i++) {
                        // Makes the current color appear: if it was not drawn before the last
                        // slot, that slot takes it. With bag R,G,B,Y, count 3 and current Y, draws
                        // of G then R force Y into slot 2.
                        if (!rightDown && i == count - 1) {
                            colors[i] = prevColor;
                            break;
                        }

                        int randomIndex = Random.Range(i, colorBag.Length);
                        Color swap = colorBag[randomIndex];
                        colorBag[randomIndex] = colorBag[i];
                        colorBag[i] = swap;
                        colors[i] = swap;

                        if (swap == prevColor) {
                            rightDown = true;
                        }
                    }

                    lastSpinner = 0;
                }

                Wall wall = SpawnWall(z);
                float wallAlpha = wall.Populate(colors, prevColor, spinner, false);
                walls.Enqueue(wall);

                // A streak follows only a normal wall, is rolled against a probability, and needs
                // at least a quarter gap of room.
                if (!spinner && Random.value < Parameters.WALL_STREAK_PROBABILITY && z + gap * 0.25f < bound) {
                    // Capped by the quarter gaps that fit before bound: with bound − z at 0.75 gap
                    // this gives 3, meaning two extra walls, since the loop starts at 1.
                    int streakCount = Mathf.Min(Parameters.WALL_STREAK_COUNT, Mathf.FloorToInt((bound - z) * 4 / gap));
                    float interval = Parameters.WALL_STREAK_INTERVAL;
                    float streakAngle;

                    if (Random.value < 0.5f) {
                        streakAngle = -Parameters.WALL_STREAK_ANGLE;
                    }
                    else {
                        streakAngle = Parameters.WALL_STREAK_ANGLE;
                    }

                    for (int i = 1; i < streakCount; i++) {
                        z += interval;
                        wall = SpawnWall(z);
                        // Chain gets the wall's own rotation, the first wall's Populate result
                        // minus this one's, and i × streakAngle. The streak therefore twists
                        // steadily in one randomly chosen direction.
                        float deltaAlpha = wallAlpha - wall.Populate(colors, prevColor, false, true);
                        wall.Chain(wall.transform.eulerAngles.z + deltaAlpha + i * streakAngle, i);
                        walls.Enqueue(wall);
                    }
                }

                // Marks that the last thing built was a wall, which allows a color change next.
                lastPattern = 0;
            }
        }

        Ball.simulateWhileGenerating = false;
    }

    private Wall SpawnWall(float z) {
        // Taken from the Wall pool, parented under the helix so it turns with it, and registered
        // in ObjectHider.
        Wall wall = Wall.Get();
        wall.SetZ(z);
        wall.transform.SetParent(transform);
        ObjectHider.i.myWalles.Add(wall);
        return wall;
    }

    /// <summary>
    /// Returns true only for a wrong-color hit; every other outcome returns false.
    /// </summary>
    public static bool Collides(float z) {
        if (walls.Count == 0) {
            return false;
        }

        Wall.CollisionType collision = walls.Peek().Collides(z);

        switch (collision) {
            case Wall.CollisionType.WrongColor: AudioManager.Instanse.PlayAudio(SoundType.WrongHit); break;
            case Wall.CollisionType.Hole: break;
        }

        // With no contact, the wall stays at the front to be checked again on the next call.
        if (collision == Wall.CollisionType.None) {
            return false;
        }

        // A wrong-color hit leaves the wall queued, plays the shake and vibration feedback, and
        // reports the hit to the caller.
        if (collision == Wall.CollisionType.WrongColor) {
            GameCamera.Shake(Parameters.LOSE_CAMERA_SHAKE_AMPLITUDE, Parameters.LOSE_CAMERA_SHAKE_FREQUENCY, Parameters.LOSE_CAMERA_SHAKE_FADE_SPEED);
            Device.Vibrate(Parameters.VIBRATION_WHEN_LOSE, true);
            return true;
        }

        if (collision == Wall.CollisionType.RightColor) {
            Neuron.WallBroken();
            // Kills the walls passed earlier before this one is moved, so the broken wall itself
            // stays until the next clear.
            KillPassedWall();
        }

        // Right-color, hole and any other non-None result move the front wall to passedWalls.
        passedWalls.Enqueue(walls.Dequeue());
        return false;
    }

    protected override void OnContinue() {
        while (passedWalls.Count > 0) {
            passedWalls.Dequeue().Kill();
        }
    }

    public static void KillPassedWall() {
        while (passedWalls.Count > 0) {
            passedWalls.Dequeue().Kill();
        }
    }
}
