/*
 * Adds an empty particle system on a new child object named Particles, placed at the given offset
 * from the parent.
 */
using UnityEngine;

public static class GUIHelpers {

    public static void CreateParticles(GameObject parent, Vector3 offset, float amount)
    {
        GameObject particles = new GameObject("Particles");
        particles.AddComponent<ParticleSystem>();
        particles.transform.SetParent(parent.transform);
        particles.transform.localPosition = offset;
    }
}
