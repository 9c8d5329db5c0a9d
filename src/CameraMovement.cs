/*
 * Holds three sky object references. Start and Update are empty.
 */
using UnityEngine;

public class CameraMovement : MonoBehaviour
{
	public GameObject Sky0;
	public GameObject Sky1;
	public GameObject Sky2;

	void Start() {
	}

	void Update () {
	}
}
