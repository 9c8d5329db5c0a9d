using UnityEngine;

//! [content]

/// @brief This class is simply part of the demo. It is not part of the API.
/// It used to show how to configure a <code>MilenorIdentity</code> instance and get user's credentials.
///
/// @remarks @b Be @b aware that this class is @b NOT part of the SDK
/// and must @b NOT be included in the final version of your game.
public class MilenorConfig : MonoBehaviour
{
    private void onLoginSuccess()
    {
    }

    private void onLoginError(MilenorIdentity.ErrorCode errorCode, string errorMessage) 
    {
    }

    /// <summary>
    /// Start runs once, before the first Update and after Awake has run on the objects in the
    /// scene.
    /// </summary>
    private void Start()
    {
    }

    /// <summary>
    /// Update runs every frame while the component is enabled, so work here should stay cheap.
    /// </summary>
    private void Update()
    {
    }
}

//! [content]
