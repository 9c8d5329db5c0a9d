/*
 * SetHangarFront and the trigger-exit handler have empty bodies.
 */
using UnityEngine;
using RENROREX.Signals;

public class CheckpointPlayerInHangar : MonoBehaviour {

    public void SetHangarFront (bool enable)
    {
    }

    void OnTriggerExit2D (Collider2D coll)
    {
    }
}
