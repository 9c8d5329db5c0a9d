/*
 * A component whose SetLanded takes a flag and does nothing.
 */
using UnityEngine;
using RENROREX;
using RENROREX.Signals;
using RENROREX.Misc;

public class CheckpointLast : MonoBehaviour
{
    public void SetLanded(bool landed)
    {

    }
}
