/*
 * Spawns a splash at every particle of the legacy emitter whose energy exceeds the emitter's
 * maxEnergy, zeroes that energy and writes the array back.
 */
using System;

[Serializable]
public class SplashScript_Legacy : UnityEngine.MonoBehaviour
{
    public UnityEngine.Transform splash;

    public virtual void LateUpdate()
    {
        UnityEngine.Particle[] particles = GetComponent<UnityEngine.ParticleEmitter>().particles;

        for (int index = 0; index < GetComponent<UnityEngine.ParticleEmitter>().particleCount; index++)
        {
            if (particles[index].energy > GetComponent<UnityEngine.ParticleEmitter>().maxEnergy)
            {
                UnityEngine.Transform splashInstance = UnityEngine.Object.Instantiate(splash, particles[index].position, UnityEngine.Quaternion.identity);
                // With zero energy the particle no longer passes the check above.
                particles[index].energy = 0;
                UnityEngine.Object.Destroy(splashInstance.gameObject, 0.5f);
            }
        }

        // Writing the array back applies the zeroed energies to the emitter.
        GetComponent<UnityEngine.ParticleEmitter>().particles = particles;
    }
}
