/*
 * Sets up one particle system and its first sub-emitter for an emotion effect. The main emission
 * rate and material are set first. The sub-emitter then either fires a single burst or emits
 * steadily.
 */
using UnityEngine;

[RequireComponent(typeof(ParticleSystem))]
public class ParticleEmotion : MonoBehaviour {
    private ParticleSystem ps;
    private ParticleSystem subPs;
    private ParticleSystemRenderer psRenderer;

    /// <summary>
    /// Components are cached here, so Init calls made before Start run would find null references.
    /// </summary>
    private void Start() {
        ps = GetComponent<ParticleSystem>();
        subPs = ps.subEmitters.GetSubEmitterSystem(0);
        psRenderer = GetComponent<ParticleSystemRenderer>();
    }

    /// <summary>
    /// The single burst fires at 0.1 seconds. Convert.ToInt16 throws if the count is outside the
    /// short range.
    /// </summary>
    public void InitPositive(int emitCount, int subEmitCount, Material material) {
        SetUpMain(emitCount, material);
        var subEmission = subPs.emission;
        subEmission.rateOverTime = 0;
        subEmission.SetBursts(new[] {new ParticleSystem.Burst(0.1f, System.Convert.ToInt16(subEmitCount))});
    }

    public void InitNegative(int emitCount, int subEmitCount, Material material) {
        SetUpMain(emitCount, material);
        var subEmission = subPs.emission;
        subEmission.rateOverTime = subEmitCount;
    }

    private void SetUpMain(int emitCount, Material material) {
        var emission = ps.emission;
        emission.rateOverTime = emitCount;
        psRenderer.material = material;
    }
}
