/*
 * Tutorial trigger holding a message string, an object to vanish, a hit-once flag and a popup
 * timer.
 */
using UnityEngine;
using Leaderboards;
using RENROREX.InputModule;

public class TutorialPopUpTrigger : MonoBehaviour
{
    bool hitOnce = false;
    float popUpTimer = 0;


    public string msgString;
    public GameObject vanishObject;

    private void Start()
    {
    }

    void Update()
    {
    }

    private void OnTriggerEnter2D()
    {
    }
}
