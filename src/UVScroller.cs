using UnityEngine;

/// <summary>
/// Scrolls a material's UV offset along one axis.
/// </summary>
public class UVScroller : MonoBehaviour
{

    public float animSpeed = 0.5f;
    /// <summary>
    /// True scrolls along X, false along Y.
    /// </summary>
    public bool xOrY = true;
    private float yScrollV = 0;
    public GameObject objToFollow;
    public bool useInSagaMap = false;

    /// <summary>
    /// A scale factor that follows objToFollow.
    /// </summary>
    public float scaleValue = 2.9f;

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }
}
