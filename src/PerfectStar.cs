/*
 * Pooled marker whose first child sprite is sized by PERFECT_STAR_SIZE and raised to
 * PERFECT_HEIGHT once in Awake; the OnEnabled and OnDisabled hooks only show or hide that sprite.
 */
using UnityEngine;

public class PerfectStar : Recyclable<PerfectStar> {

    private SpriteRenderer spriteRenderer;


    protected override void Awake() {
        base.Awake();
        spriteRenderer = transform.GetChild(0).GetComponent<SpriteRenderer>();
        spriteRenderer.transform.localScale = new Vector3(Parameters.PERFECT_STAR_SIZE, Parameters.PERFECT_STAR_SIZE, Parameters.PERFECT_STAR_SIZE);
        spriteRenderer.transform.localPosition = new Vector3(0.00f, Parameters.PERFECT_HEIGHT, 0.00f);
    }

    protected override void OnEnabled() {
        spriteRenderer.enabled = true;
    }
    protected override void OnDisabled() {
        spriteRenderer.enabled = false;
    }

}
