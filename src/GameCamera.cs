/*
 * Places the camera each frame at a fixed height and angle. Its z follows the ball or, after a won
 * run, the finish line, plus an end-of-run transition offset. The transition runs in two halves on
 * one timer. InitiateRefresh runs it from 0 to 0.5; the camera then asks for an interstitial and
 * calls Neuron.Refresh when the ad shows or after three seconds. OnRefresh runs the second half,
 * from 0.5 to 1. Shake moves the viewport rect until the amplitude fades, and the sky's lower
 * color tracks the ball's color.
 */
using System;
using UnityEngine;
using VacuumShaders.CurvedWorld;

[RequireComponent(typeof(Camera))]
public sealed class GameCamera : Singleton<GameCamera> {
    private Camera thisCamera;
    private SpriteRenderer transitionCover;
    [SerializeField] private Material sky;
    /// <summary>
    /// Shake state: ShakeCamera sets all of it together, and OnPreCull shrinks the amplitude every
    /// frame.
    /// </summary>
    private float amplitude, fadeSpeed, frequencyX, frequencyY;
    /// <summary>
    /// Static so GetZ can report the camera's z without the instance; it is written in LateUpdate
    /// and OnRefresh.
    /// </summary>
    private static float z;
    private Boolean transiting;
    /// <summary>
    /// transitionTimer spans 0 to 1 across both halves; transitionOffset is scaled by
    /// END_GAME_TRANSITION_OFFSET into z and doubled into the cover's alpha.
    /// </summary>
    private float transitionTimer, transitionOffset;
    /// <summary>
    /// dontFollow pins the camera to the finish line after a won run; wasSuccess picks the
    /// direction of the second half and is cleared once the timer passes 1.
    /// </summary>
    private Boolean dontFollow, wasSuccess;

    protected override void Awake() {
        base.Awake();
        thisCamera = GetComponent<Camera>();
        transitionCover = transform.GetChild(0).GetComponent<SpriteRenderer>();
        transform.eulerAngles = new Vector3(Parameters.CAMERA_ANGLE, 0, 0);
        RenderSettings.skybox = sky;
    }

    private void Start() {
        Neuron.Refresh();
    }

    public Camera GetCamera() {
        return thisCamera;
    }

    public override int GetPriority() {
        return 2;
    }

    public static void Shake(float amplitude, float frequency, float fadeSpeed) {
        i.ShakeCamera(amplitude, frequency, fadeSpeed);
    }

    private void ShakeCamera(float amplitude, float frequency, float fadeSpeed) {
        this.amplitude = amplitude;
        this.fadeSpeed = fadeSpeed;
        // X and Y use different multiples of the frequency, so the two axes oscillate at different
        // rates.
        frequencyX = 1.52664f * frequency;
        frequencyY = 1.79246f * frequency;
    }

    private void OnPreCull() {
        if (amplitude < 0.001f) {
            return;
        }

        // Linear fade: amplitude 0.1 with fadeSpeed 0.5 reaches the 0.001 cutoff after about 0.2
        // seconds.
        amplitude -= Time.deltaTime * fadeSpeed;

        if (amplitude < 0.001f) {
            amplitude = 0;
            // Restores the full viewport so no shake offset is left behind.
            thisCamera.rect = new Rect(0, 0, 1, 1);
        }
        else {
            thisCamera.rect = new Rect(amplitude * Mathf.Cos(Time.time * frequencyX), amplitude * Mathf.Sin(Time.time * frequencyY), 1, 1);
        }
    }

    public static float GetZ() {
        return z;
    }

    private void LateUpdate() {
        if (transiting) {
            // First half, entered from InitiateRefresh with the timer at 0: the offset follows the
            // curve, positive for a won run and negative otherwise.
            if (transitionTimer < 0.5f) {
                transitionTimer += Time.deltaTime * Parameters.END_GAME_TRANSITION_SPEED;

                if (transitionTimer >= 0.5f) {
                    // Clamping to 0.5 and clearing transiting holds the camera still until the ad
                    // path calls Neuron.Refresh.
                    transitionTimer = 0.5f;
                    transiting = false;
                    TryShowInterstitial();
                }

                if (Neuron.GetCurrentRun().success) {
                    transitionOffset = Parameters.END_GAME_TRANSITION_CURVE.Evaluate(transitionTimer);
                }
                else {
                    transitionOffset = -Parameters.END_GAME_TRANSITION_CURVE.Evaluate(transitionTimer);
                }
            }
            else {
                // Second half, entered from OnRefresh at 0.5: the offset comes from the opposite
                // side, -1 + curve for a won run and 1 - curve otherwise.
                transitionTimer += Time.deltaTime * Parameters.END_GAME_TRANSITION_SPEED;

                if (transitionTimer > 1) {
                    // Past 1 the transition ends and the offset is zeroed, so the camera sits
                    // exactly CAMERA_OFFSET from its target.
                    transiting = false;
                    wasSuccess = false;
                    transitionOffset = 0;
                }
                else if (wasSuccess) {
                    transitionOffset = -1 + Parameters.END_GAME_TRANSITION_CURVE.Evaluate(transitionTimer);
                }
                else {
                    transitionOffset = 1 - Parameters.END_GAME_TRANSITION_CURVE.Evaluate(transitionTimer);
                }
            }
        }

        if (dontFollow) {
            z = FinishLine.GetDistance() + transitionOffset * Parameters.END_GAME_TRANSITION_OFFSET + Parameters.CAMERA_OFFSET;
        }
        else {
            z = Ball.GetZ() + transitionOffset * Parameters.END_GAME_TRANSITION_OFFSET + Parameters.CAMERA_OFFSET;
        }

        transform.position = new Vector3(0, Parameters.CAMERA_HEIGHT, z);
        Color c = transitionCover.color;
        // Cover opacity is twice the offset's magnitude: an offset of 0.25 gives alpha 0.5, and an
        // offset of 0.5 gives alpha 1.
        c.a = 2 * Mathf.Abs(transitionOffset);
        transitionCover.color = c;
        sky.SetColor("_DownColor", Ball.GetColor());
    }

    protected override void OnRefresh() {
        transiting = true;
        transitionTimer = 0.5f;
        // Snaps z straight to the ball, so the second half starts from the ball's current
        // position.
        z = Ball.GetZ() + Parameters.CAMERA_OFFSET;
        dontFollow = false;
    }

    protected override void OnEndRun() {
        if (Neuron.GetCurrentRun().success) {
            // Only a won run stops following the ball; a lost run keeps tracking it.
            dontFollow = true;
            wasSuccess = true;
        }
    }

    public static void InitiateRefresh() {
        i.transiting = true;
        i.transitionTimer = 0;
    }

    private void TryShowInterstitial() {
        // Fallback: if the show callback has not arrived within three seconds,
        // InterstitialDidNotShow refreshes instead.
        Invoke("InterstitialDidNotShow", 3);
        Ads.ShowInterstitial(InterstitialDidShow);
    }

    private void InterstitialDidShow() {
        // Cancels the pending three-second fallback so Refresh is not called a second time.
        CancelInvoke();
        Neuron.Refresh();
    }

    private void InterstitialDidNotShow() {
        Neuron.Refresh();
    }
}
