using UnityEngine;
using RENROREX.Signals;

/// <summary>
/// Holds a build token and listens to every bubbled signal.
/// </summary>
public class TestFlighter : MonoBehaviour, IChainListener {

	public string iosToken = "";

    string token;

    // Use this for initialization
    void Awake() {
    }

    // Update is called once per frame
    void Update() {
    }

    #region Signals
    // Handle all bubbled signals
    public void Listen<T>(T message)
    {
    }
    #endregion
}
