using UnityEngine;

// Message classes dispatched on BubbleSignals.

public class AchievementUnlockEvent
{
    private AchievementType _type;

    public AchievementUnlockEvent(AchievementType type) { _type = type; }

    public AchievementType Type { get { return _type; } }

    /// <summary>
    /// Set by the listener that completes an achievement not completed before; Dispatch returns it.
    /// </summary>
    public bool Taken { get; set; }

    public enum AchievementType
    {
        Mummy
    }
}

public class AddCurrencyEvent
{
    private PlayerManager.Currency _currency;

    public AddCurrencyEvent(PlayerManager.Currency currency) { _currency = currency; }

    public PlayerManager.Currency Currency { get { return _currency; } }
}

public class PauseGameEvent
{
}

public class ResumeGameEvent
{
}

public class ResolutionChanged
{
}

public class LocalizationReloaded
{
}

public class LoginEvent
{
    public UserInfo user;

    /// <summary>
    /// The account that logged in.
    /// </summary>
    public class UserInfo
    {
        public string id;
    }
}

public class PlayerManager
{
    /// <summary>
    /// An amount of coins and bolts.
    /// </summary>
    public class Currency
    {
        private int _coins;
        private int _bolts;

        public Currency(int coins, int bolts) { _coins = coins; _bolts = bolts; }

        public int Coins { get { return _coins; } }
        public int Bolts { get { return _bolts; } }
    }
}

public class GUINavigation
{
    /// <summary>
    /// Shows or hides a notification dot on target.
    /// </summary>
    public class NotificationEvent
    {
        private Type _type;
        private GameObject _target;
        private bool _show;

        public NotificationEvent(Type type, GameObject target, bool show) { _type = type; _target = target; _show = show; }

        public enum Type
        {
            AchievementGroup
        }
    }
}
