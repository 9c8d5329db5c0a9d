using UnityEngine;

/// <summary>
/// Controls the plane's flight.
/// </summary>
public class FlyController : MonoBehaviour {

    /// <summary>
    /// The flight itself is not in this source: the plane reports what it is asked.
    /// </summary>
    public void Decelerate()
    {
        Debug.Log("Plane decelerates");
    }

    /// <summary>
    /// Removes the scene's slow-motion overlay.
    /// </summary>
    public void SlowMotionDestroy()
    {
        SlowMotionOverlay overlay = FindObjectOfType<SlowMotionOverlay>();
        if (overlay != null) {
            overlay.DeActivate();
        }
    }

    public void SlowMotionResolucionChange()
    {
        Debug.Log("Plane fits its slow motion to the new resolution");
    }
}

public static class Planes {

    /// <summary>
    /// Upgrade level of the plane in use.
    /// </summary>
    public static int CurrentPlaneLevel;
}
