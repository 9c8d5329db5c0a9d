/*
 * MonoBehaviour for Facebook sharing: two ShareFacebook overloads, one with only content and one
 * adding link name, URL and caption, plus screenshot, login and SDK callbacks.
 */
using UnityEngine;
using RENROREX.Signals;

public class SocialSharing : MonoBehaviour {

    const string URL = "https://itunes.apple.com/fi/app/retry/idYOUR_APP_ID";
    static SocialSharing _instance;
    string shareText;

    void Awake () {
    }

    void Update () {
    }

    public void ShareFacebook (string content) {
    }

    public void ShareFacebook (string content, string linkName, string url, string linkCaption) {
    }

    void OnFBInit () {
    }

    void OnHideUnity (bool gameShown) {
    }

    public void TakeScreenshot (string text) {
    }

    void PhotoPosted (FBResult result) {
    }

    void LoginFacebook () {
    }

    void fbLoginCallback (FBResult result) {
    }
}
