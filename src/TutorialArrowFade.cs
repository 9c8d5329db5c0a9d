/*
 * Tutorial arrow component with a fade flag, an arrow object and a parameterless 2D trigger-enter
 * handler.
 */
using UnityEngine;
using Leaderboards;
using RENROREX.InputModule;
using RENROREX.Signals;

public class TutorialArrowFade : MonoBehaviour
{
    bool fadeActive = false;

    public GameObject arrowObj;

    public void Start()
    {
    }

    void Update()
    {
    }

    private void OnTriggerEnter2D()
    {
    }


}
