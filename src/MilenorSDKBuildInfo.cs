/*
 * Exposes the SDK version as a static read-only field that starts as null.
 */
using System;

public class MilenorSDKBuildInfo
{
    public static readonly Version SDKVersion = null;
}
