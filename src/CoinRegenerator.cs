/*
 * Gives the player coins for time spent away from the app, up to a cap of 500. When the app pauses
 * or quits, it dispatches a Mummy unlock event and saves the current Unix stamp and the booster
 * only when that dispatch returns false. When the app resumes, CalculateRegeneration loads the
 * saved stamp and counts the whole refresh intervals since then. It caps the gain at the room left
 * below 500, switches the coin magnets off or on depending on the cap, and adds the coins through
 * an AddCurrencyEvent. It then saves a new stamp that keeps the leftover partial interval and
 * shows notifications. The stamp under REGEN_PREFIX is the only state that carries over between
 * sessions.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using RENROREX;
using RENROREX.Signals;
using RENROREX.Misc;

public class CoinRegenerator : MonoBehaviour, IChainListener
{
    /// <summary>
    /// Save keys for the last regeneration stamp and the booster value.
    /// </summary>
    private const string REGEN_PREFIX = "CoinTimer";
    private const string REGEN_BOOSTER = "CoinTimer_boosteri";

    ScreenShop m_shop;

    /// <summary>
    /// Length of one regeneration interval, in the same units as the Unix stamps it is compared
    /// with.
    /// </summary>
    private long COIN_REGEN_TIME = 4*60*60;// 4 hours
    private int COINS_REGEN_MAX = 500;
    private int COINS_PER_REGEN = 10;

    /// <summary>
    /// Last regeneration stamp. Start sets it to now, but CalculateRegeneration overwrites it with
    /// the saved value before it uses it.
    /// </summary>
    private long m_time;
    private BubbleSignal _regenSignal;
    private float m_timer;
    private float m_booster;
    private bool m_regenerateCheckReady;

    private int m_gainedCoins;

    private bool m_updateEtaText;

    private GuiTimer _GUItimer;

    void Awake()
    {
        _regenSignal = DefaultInjections.injector.GetInstance<BubbleSignal>();
    }

    // Use this for initialization
    void Start () {

        m_time = DateTime.Now.ToUnixTimestamp();
        m_updateEtaText = true;
    }

    void OnApplicationPause(bool paused)
    {
        if (!paused) {
            CalculateRegeneration();
        }
        else {
            if(!_regenSignal.Dispatch(new AchievementUnlockEvent(AchievementUnlockEvent.AchievementType.Mummy)))
                StoreTimer(); // Found achievement, timer should not be stored to allow easy abuse. Eg. open/close app to gain a lot of coins.
        }
    }

    void OnApplicationQuit() {

        if(!_regenSignal.Dispatch(new AchievementUnlockEvent(AchievementUnlockEvent.AchievementType.Mummy)))
            StoreTimer();
    }

    private void StoreTimer() {

        DefaultSave.SaveValue (REGEN_PREFIX, DateTime.Now.ToUnixTimestamp());
        DefaultSave.SaveValue (REGEN_BOOSTER, m_booster);
    }

    private void CalculateRegeneration() {

        // Stop calculating coins if over max coins
        if (Collectables.Coins >= COINS_REGEN_MAX) {
            return;
        }
        
        m_time = DefaultSave.GetSaveValue<long>(REGEN_PREFIX);
        
        long refreshTime = COIN_REGEN_TIME;

        // Take coin refresh time booster into account, currently not used
        if(m_booster != 0) {
            // A booster stretches the interval, e.g. booster 0.5 gives 14400 * 1.5 = 21600.
            refreshTime = (long)(COIN_REGEN_TIME * (1 + m_booster));
        }

        long timeDelta = DateTime.Now.ToUnixTimestamp() - m_time;

        // Integer division counts only whole intervals, so each interval adds one coin. For
        // example, 30000 / 14400 = 2, and anything below 14400 gives 0.
        long gainedCoins = timeDelta / refreshTime;

        // A magnet change reaches only the coins that are active and enabled.
        IEnumerable<Collectables> coins = FindObjectsOfType<Collectables>();
        // With the sum at or above 500, magnets are switched off and gainedCoins becomes the room
        // left below 500; otherwise magnets are switched on.
        if ((int)(Collectables.Coins + gainedCoins) >= COINS_REGEN_MAX) {

            if(coins != null) {
                foreach (Collectables c in coins) {
                    if (c.isActiveAndEnabled == true) {
                        c.SendMessage("CoinMagnetActivate", false);
                    }
                }
            }
            // For example, Coins 495 plus 8 gained is 503, which reaches the cap, so gainedCoins
            // becomes 500 - 495 = 5.
            gainedCoins = COINS_REGEN_MAX - Collectables.Coins;
        }
        else {
            if(coins != null) {

                foreach (Collectables c in coins) {
                    if(c.isActiveAndEnabled == true) {
                        c.CoinMagnetActivate(true);
                    }
                }
            }
        }

        Debug.Log("Gained coins: " + gainedCoins);

        // When no whole interval has passed, the stamp is not moved, so the elapsed time keeps
        // adding up from the old stamp.
        if(gainedCoins != 0) {

            // The seconds past the last whole interval: 30000 % 14400 = 1200.
            long carriedSeconds = timeDelta % refreshTime;
            // COINS_PER_REGEN / 10 is integer division, 10 / 10 = 1, so the value stays the same.
            // Any COINS_PER_REGEN below 10 makes the divisor 0 and throws.
            carriedSeconds = carriedSeconds/(COINS_PER_REGEN/10);

            // Moves the stamp to now minus the carried seconds, 1200 in the example above.
            m_time = DateTime.Now.ToUnixTimestamp() - carriedSeconds;

            m_gainedCoins = (int)gainedCoins;
            _regenSignal.Dispatch(new AddCurrencyEvent(new PlayerManager.Currency(m_gainedCoins, 0) ));
            // Saving the adjusted stamp means the next resume starts counting from the kept
            // partial interval.
            DefaultSave.SaveValue(REGEN_PREFIX, m_time);

            CreateNotification(timeDelta);

            gainedCoins = 0;
        }
    }

    /// <summary>
    /// Starts a 4-second GUI timer, shows a flying coin-icon notification, and then shows one of
    /// two localized texts depending on whether the cap is reached. The time argument is not read.
    /// </summary>
    private void CreateNotification(float time) {

        _GUItimer = Timers.AllocateGuiTimer(true);
        _GUItimer.Start(4.0f);


        // Add notification using velocity
        Notifications.BaseNotificationArguments notification =
            new Notifications.VelocityNotificationArguments(-5000, new Vector3(0.85f, -0.7f, 0), "CoinIcon", 0 , NotificationManager.Instance.transform);
        NotificationManager.Instance.Notify(notification);

        float missingCoins = COINS_REGEN_MAX - Collectables.Coins;

        //Fix for release
        if(missingCoins < 0) {
            // For example, Coins 510 gives -10, which is clamped to 0 and so shows the "no more
            // room" text.
            missingCoins = 0;
        }

        if(missingCoins == 0) {
            notification = new Notifications.CoinNotifificationArguments(
                LocaleManager.Instance.GetLocalText("Comics_coin_notification_enough", "Old Bear doesn't have more room for your Bolts!"), 64, 5);
            NotificationManager.Instance.Notify(notification);
        }
        else {
            notification = new Notifications.CoinNotifificationArguments(
                -1, 64, 30, LocaleManager.Instance.GetLocalText("Comics_coin_notification", "Old Bear\nhas ") + m_gainedCoins.SeparateWithCommas() + LocaleManager.Instance.GetLocalText("Comics_coin_notification2", "\nBolts for you!"));
            NotificationManager.Instance.Notify(notification);
        }
    }

    void Update () {
    }
    #region SIGNALING
    
    public void Listen<T>(T message)
    {
    }
    
    #endregion
}
