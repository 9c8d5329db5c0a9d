/*
 * Checks which Milenor.Debug calls reach the captured log under each DebugMode. Plain Log needs
 * AllMessages, warnings pass at ErrorsAndWarningsOnly, and NoMessages silences errors and warnings
 * alike. The previous mode is restored in finally so this global setting does not leak into other
 * tests.
 */
using System;
using Xunit;

public class SdkDebugTests
{
    [Fact]
    public void LogNeedsAllMessagesWhileWarningsPassUnlessSilenced()
    {
        var previous = Milenor.Debug.CurrentDebugMode;
        try
        {
            Milenor.Debug.CurrentDebugMode = Milenor.Debug.DebugMode.ErrorsAndWarningsOnly;
            string quiet = TestScene.Capture(() => { Milenor.Debug.Log("plain"); Milenor.Debug.LogWarning("careful"); });
            Assert.DoesNotContain("plain", quiet);
            Assert.Contains("careful", quiet);

            Milenor.Debug.CurrentDebugMode = Milenor.Debug.DebugMode.AllMessages;
            Assert.Contains("plain", TestScene.Capture(() => Milenor.Debug.Log("plain")));

            Milenor.Debug.CurrentDebugMode = Milenor.Debug.DebugMode.NoMessages;
            Assert.Equal("", TestScene.Capture(() => { Milenor.Debug.LogError("broken"); Milenor.Debug.LogWarning("careful"); }));
        }
        finally
        {
            Milenor.Debug.CurrentDebugMode = previous;
        }
    }
}
