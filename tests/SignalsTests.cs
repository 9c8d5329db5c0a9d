/*
 * Checks the message chain and small helpers. A Recorder component in the scene collects chain
 * messages, and the tests check what a paused coin regenerator sends, what Dispatch returns, a
 * save that survives a reload, and a Unix timestamp conversion.
 */
using System;
using System.Collections.Generic;
using RENROREX.Misc;
using RENROREX.Signals;
using UnityEngine;
using Xunit;

public class SignalsTests
{
    /// <summary>
    /// Placed in the scene as an IChainListener, it keeps each message it hears, in order, for the
    /// asserts.
    /// </summary>
    public class Recorder : MonoBehaviour, IChainListener
    {
        public readonly List<object> Heard = new List<object>();
        public void Listen<T>(T message) { Heard.Add(message); }
    }

    [Fact]
    public void CoinRegeneratorsMessageReachesListenerInScene()
    {
        TestScene.Fresh();
        TestScene.Add<CoinRegenerator>();
        var recorder = TestScene.Add<Recorder>();

        // Pausing must make CoinRegenerator send exactly one message, a Mummy unlock.
        Host.Pause(true);

        var unlock = Assert.IsType<AchievementUnlockEvent>(Assert.Single(recorder.Heard));
        Assert.Equal(AchievementUnlockEvent.AchievementType.Mummy, unlock.Type);
    }

    [Fact]
    public void DispatchReportsOnlyATakenMessage()
    {
        TestScene.Fresh();
        var signal = BubbleChain.global.GetSignal<BubbleSignal>(BubbleSettings.STAGE_SIGNAL);
        var unlock = new AchievementUnlockEvent(AchievementUnlockEvent.AchievementType.Mummy);
        // Dispatch returns true only once the message is marked Taken. A new pause event is not
        // taken, so it gives false.
        Assert.False(signal.Dispatch(unlock));
        unlock.Taken = true;
        Assert.True(signal.Dispatch(unlock));
        Assert.False(signal.Dispatch(new PauseGameEvent()));
    }

    [Fact]
    public void SavedValueIsReadAfterPlayerPrefsReload()
    {
        TestScene.Fresh();
        DefaultSave.SaveValue("CoinTimer", 1234567890123L);
        Host.Reset();
        // A 13-digit long, beyond int range, must read back exactly after the reload. A key never
        // saved reads as 0.
        Assert.Equal(1234567890123L, DefaultSave.GetSaveValue<long>("CoinTimer"));
        Assert.Equal(0f, DefaultSave.GetSaveValue<float>("NeverSaved"));
    }

    [Fact]
    public void UnixTimestampOfKnownDate()
    {
        Assert.Equal(1577836800L, new DateTime(2020, 1, 1, 0, 0, 0, DateTimeKind.Utc).ToUnixTimestamp());
    }
}
