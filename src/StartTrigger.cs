/*
 * TriggerBase component, listed in the component menu, reacting to 2D trigger entry.
 */
using UnityEngine;

[AddComponentMenu("Fail Plane/Moving element start trigger")]
public class StartTrigger : TriggerBase {
    void Start()
    {
    }

    void Update()
    {
    }

    void OnTriggerEnter2D(Collider2D coll)
    {
    }
}
