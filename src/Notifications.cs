using UnityEngine;

/// <summary>
/// The arguments of the notifications that NotificationManager shows.
/// </summary>
public static class Notifications {

    public class BaseNotificationArguments {
    }

    /// <summary>
    /// A text notification in a coin bubble.
    /// </summary>
    public class CoinNotifificationArguments : BaseNotificationArguments {

        private string _text;
        private int _coins;
        private int _size;
        private int _width;

        public CoinNotifificationArguments(string text, int size, int width)
        {
            _text = text;
            _size = size;
            _width = width;
        }

        public CoinNotifificationArguments(int coins, int size, int width, string text)
        {
            _text = text;
            _coins = coins;
            _size = size;
            _width = width;
        }

        public override string ToString()
        {
            return _text;
        }
    }

    /// <summary>
    /// An icon that flies off with the given velocity from position.
    /// </summary>
    public class VelocityNotificationArguments : BaseNotificationArguments {

        private int _velocity;
        private Vector3 _position;
        private string _icon;
        private int _count;
        private Transform _parent;

        public VelocityNotificationArguments(int velocity, Vector3 position, string icon, int count, Transform parent)
        {
            _velocity = velocity;
            _position = position;
            _icon = icon;
            _count = count;
            _parent = parent;
        }

        public override string ToString()
        {
            return _icon;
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
