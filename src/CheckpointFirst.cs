/*
 * An empty component with no fields or methods.
 */
using UnityEngine;
using RENROREX;

public class CheckpointFirst : MonoBehaviour {
}
