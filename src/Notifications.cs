using UnityEngine;

/// <summary>
/// The arguments of the notifications that NotificationManager shows.
/// </summary>
public static class Notifications {

    /// <summary>
    /// Nothing renders here, so an argument keeps only what the log shows of it.
    /// </summary>
    public class BaseNotificationArguments {

        protected string _text;

        public override string ToString()
        {
            return _text;
        }
    }

    /// <summary>
    /// A text notification in a coin bubble.
    /// </summary>
    public class CoinNotifificationArguments : BaseNotificationArguments {

        public CoinNotifificationArguments(string text, int size, int width)
        {
            _text = text;
        }

        public CoinNotifificationArguments(int coins, int size, int width, string text)
        {
            _text = text;
        }
    }

    /// <summary>
    /// An icon that flies off with the given velocity from position.
    /// </summary>
    public class VelocityNotificationArguments : BaseNotificationArguments {

        public VelocityNotificationArguments(int velocity, Vector3 position, string icon, int count, Transform parent)
        {
            _text = icon;
        }
    }
}

/// <summary>
/// Shows notifications on screen.
/// </summary>
public class NotificationManager : MonoBehaviour {

    private static NotificationManager _instance;

    /// <summary>
    /// The manager in the scene; one is created if the scene has none.
    /// </summary>
    public static NotificationManager Instance {
        get {
            if (_instance == null) {
                NotificationManager[] live = FindObjectsOfType<NotificationManager>();
                if (live != null && live.Length > 0) {
                    _instance = live[0];
                }
                else {
                    _instance = new GameObject("NotificationManager").AddComponent<NotificationManager>();
                }
            }
            return _instance;
        }
    }

    void Awake()
    {
        if (_instance == null) {
            _instance = this;
        }
    }

    /// <summary>
    /// Nothing renders here: the notification's text is logged.
    /// </summary>
    public void Notify(Notifications.BaseNotificationArguments args)
    {
        Debug.Log("Notification: " + args);
    }
}
