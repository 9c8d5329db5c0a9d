using UnityEngine;

public static class GUIHelpers {

    public static void CreateParticles(GameObject parent, Vector3 offset, float amount)
    {
    }
}
