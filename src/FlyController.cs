using UnityEngine;

/// <summary>
/// Controls the plane's flight.
/// </summary>
public class FlyController : MonoBehaviour {

    public void Decelerate()
    {
    }

    public void SlowMotionDestroy()
    {
    }

    public void SlowMotionResolucionChange()
    {
    }
}

public static class Planes {

    /// <summary>
    /// Upgrade level of the plane in use.
    /// </summary>
    public static int CurrentPlaneLevel;
}
