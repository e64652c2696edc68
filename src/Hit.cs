/*
 * Pooled effect that restarts its particle systems whenever enabled; once none is playing, it
 * disables itself and returns through Kill.
 */
using UnityEngine;

public class Hit : Recyclable<Hit> {
    private ParticleSystem[] particles;

    protected override void Awake() {
        base.Awake();
        particles = GetComponentsInChildren<ParticleSystem>();
    }

    protected override void OnEnabled() {
        foreach (ParticleSystem childParticle in particles) {
            // Play(false) skips children, because GetComponentsInChildren already lists each
            // nested system.
            childParticle.Play(false);
        }

        enabled = true;
    }

    private void Update() {
        foreach (ParticleSystem childParticle in particles) {
            if (childParticle.isPlaying) {
                return;
            }
        }

        enabled = false;
        Kill();
    }
}
