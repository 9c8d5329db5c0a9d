/*
 * MonoBehaviour and signal listener showing the total star count in a NumberText, with show and
 * hide steps.
 */
using UnityEngine;
using RENROREX.Signals;

public class StarsUI : MonoBehaviour, IChainListener {

    public NumberText textTotalStars;
    int moveMod = 0;

    void Start()
    {
    }


    void ShowStars()
    {
    }


    void HideStars()
    {
    }

    #region Signals
    // Handle auto updating signal
    public void Listen<T>(T message)
    {
    }

    #endregion
}
