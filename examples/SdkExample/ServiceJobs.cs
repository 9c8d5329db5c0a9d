// Jobs of the SDK example: payments, assets, channel, tracking, analytics, notifications, sharing, age-gender, actors.
using System;
using System.Collections.Generic;

static class ServiceJobs
{
    public static void Register(Dictionary<string, Action<string[]>> jobs)
    {
    }
}
