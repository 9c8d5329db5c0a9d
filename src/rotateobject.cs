using UnityEngine;

/// <summary>
/// Spins the object at speed, in the direction chosen by clockwise.
/// </summary>
public class rotateobject : MonoBehaviour
{
    public float speed = 0;
    public bool clockwise = false;
    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }
}
