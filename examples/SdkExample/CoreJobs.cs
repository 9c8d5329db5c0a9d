// Jobs of the SDK example: sign-in, storage, leaderboards, friends, mailbox, users, configuration.
using System;
using System.Collections.Generic;

static class CoreJobs
{
    public static void Register(Dictionary<string, Action<string[]>> jobs)
    {
    }
}
