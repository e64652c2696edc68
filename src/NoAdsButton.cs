/*
 * Pops the button in on OnRefresh and shrinks it away once a run starts. A timer moves between 0
 * and 1 at two units per second, so each animation takes half a second. PressAdsButton opens a
 * fixed store URL.
 */
using UnityEngine;

public class NoAdsButton : Singleton<NoAdsButton> {

    private bool shouldShow;
    private float timer;

    protected override void OnRefresh() {
        shouldShow = true;
        enabled = true;
    }
    protected override void OnStartRun(Run run)
    {
        shouldShow = false;
    }

    public void PressAdsButton() {
        Application.OpenURL("https://play.google.com/store/apps/developer?id=Example+Studio");
    }

    private void Update() {
        if (shouldShow) {
            if (timer < 1.0f) {
                timer += 2.0f * Time.deltaTime;
                if (timer > 1.0f) {
                    timer = 1.0f;
                }
                // Parabola over the timer: 0 gives scale 0, 0.75 peaks at 1.125 and 1 settles at
                // 1, so the button overshoots before resting.
                float scale = 4.0f * timer - 3.0f;
                scale = (9.0f - scale * scale) * 0.125f;
                transform.localScale = new Vector3(scale, scale, scale);
            }
        }
        else {
            timer -= 2.0f * Time.deltaTime;
            if (timer < 0.0f) {
                timer = 0.0f;
                enabled = false;
            }
            float scale = 4.0f * timer - 3.0f;
            scale = (9.0f - scale * scale) * 0.125f;
            transform.localScale = new Vector3(scale, scale, scale);
        }
    }
}
