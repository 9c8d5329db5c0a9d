/*
 * Feeds Player.Main scripted console lines and checks its answers: a frames command, a show that
 * prints the screen and a wired field's child, a send to a missing object, an unknown command, and
 * quit to end the loop. Console.In is restored in finally.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

public class PlayerTests
{
    [Fact]
    public void PlayerBuildsTheSceneAndAnswersTypedLines()
    {
        TestScene.Fresh();
        var input = Console.In;
        Console.SetIn(new StringReader("frames 2\nshow ScreenStats\nsend Nowhere Go\nteleport\nquit\n"));
        string output;
        try { output = TestScene.Capture(() => Player.Main(new string[0])); }
        finally { Console.SetIn(input); }

        Assert.Contains("ScreenStats", output);
        Assert.Contains("  achievementContainer", output); // a wired field's child
        Assert.Contains("No object named Nowhere", output);
        Assert.Contains("Unknown command: teleport", output);
        Assert.False(Debug.isDebugBuild);
    }
}
