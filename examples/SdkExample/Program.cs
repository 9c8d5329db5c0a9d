// The SDK example: starts the SDK as the game does, then runs each job named on the command
// line (`job arg arg ...`, jobs separated by `+`) and prints what each callback answers.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static class Program
{
    /// <summary>The SDK's components, each placed once as a scene places them.</summary>
    static readonly string[] SdkComponents =
    {
        "MilenorManager", "MilenorPayment", "MilenorAssets", "MilenorAppTrack", "MilenorMessaging", "MilenorChannel",
        "MilenorNotificationService", "MilenorApplicationQuitManager", "MilenorStorage", "MilenorFriends",
    };

    public static int Main(string[] args)
    {
        var jobs = new Dictionary<string, Action<string[]>>();
        CoreJobs.Register(jobs);
        ServiceJobs.Register(jobs);
        if (args.Length == 0)
        {
            Console.WriteLine("usage: SdkExample JOB [ARG...] [+ JOB [ARG...]]...\njobs: " + string.Join(", ", jobs.Keys.OrderBy(k => k)));
            return 1;
        }
        Milenor.Debug.CurrentDebugMode = Milenor.Debug.DebugMode.AllMessages;
        foreach (string type in SdkComponents)
            new GameObject(type).AddComponent(type);
        int failed = 0;
        var words = new List<string>(args) { "+" };
        for (int start = 0, end; start < words.Count; start = end + 1)
        {
            end = words.IndexOf("+", start);
            if (end == start) continue;
            string name = words[start];
            string[] values = words.Skip(start + 1).Take(end - start - 1).ToArray();
            Console.WriteLine("== " + name + " " + string.Join(" ", values));
            if (jobs.TryGetValue(name, out var job)) job(values);
            else { Console.WriteLine("unknown job: " + name); failed++; }
            Host.Frame();
        }
        Host.Quit();
        return failed;
    }

    /// <summary>The value at index i, or the fallback when the command line gave none.</summary>
    public static string Arg(string[] values, int i, string fallback)
    {
        return i < values.Length ? values[i] : fallback;
    }
}
