using System;
using System.IO;
using Xunit;

public class SdkDebugTests
{
    static string Capture(Action action)
    {
        var previous = Console.Out;
        var writer = new StringWriter();
        Console.SetOut(writer);
        try { action(); } finally { Console.SetOut(previous); }
        return writer.ToString();
    }

    [Fact]
    public void LogNeedsAllMessagesWhileWarningsPassUnlessSilenced()
    {
        var previous = Milenor.Debug.CurrentDebugMode;
        try
        {
            Milenor.Debug.CurrentDebugMode = Milenor.Debug.DebugMode.ErrorsAndWarningsOnly;
            string quiet = Capture(() => { Milenor.Debug.Log("plain"); Milenor.Debug.LogWarning("careful"); });
            Assert.DoesNotContain("plain", quiet);
            Assert.Contains("careful", quiet);

            Milenor.Debug.CurrentDebugMode = Milenor.Debug.DebugMode.AllMessages;
            Assert.Contains("plain", Capture(() => Milenor.Debug.Log("plain")));

            Milenor.Debug.CurrentDebugMode = Milenor.Debug.DebugMode.NoMessages;
            Assert.Equal("", Capture(() => { Milenor.Debug.LogError("broken"); Milenor.Debug.LogWarning("careful"); }));
        }
        finally
        {
            Milenor.Debug.CurrentDebugMode = previous;
        }
    }
}
