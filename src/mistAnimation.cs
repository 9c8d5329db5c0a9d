using UnityEngine;
using Leaderboards;

/// <summary>
/// Drifts two mist objects in a random direction.
/// </summary>
public class mistAnimation : MonoBehaviour
{
    private GameObject mist1, mist2;
    private float randomValue = 0, direction;


		// Use this for initialization
		void Start()
		{
		}
		
		
		// Update is called once per frame
		void Update()
		{
		}
}
