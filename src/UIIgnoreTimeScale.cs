/*
 * Advances the attached ParticleSystem by real elapsed time each frame using Simulate, so the
 * particles keep playing when Time.timeScale is zero.
 */
using UnityEngine;

public class UIIgnoreTimeScale : MonoBehaviour {
    private double lastTime;
    private ParticleSystem particle;
    private void Awake() {
        particle = GetComponent<ParticleSystem>();
    }

    void Start() {
        lastTime = Time.realtimeSinceStartup;
    }

    void Update() {
        float deltaTime = Time.realtimeSinceStartup - (float)lastTime;
        // restart false makes each call continue from the previous state, and true includes child
        // systems.
        particle.Simulate(deltaTime, true, false);
        lastTime = Time.realtimeSinceStartup;
    }
}
