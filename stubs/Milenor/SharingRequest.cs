// Stand-in for the Milenor SDK's missing managed part: SharingRequest, the post that
// MilenorSocialManager.Share passes by ref to _milenor_social_manager_share.
// The layout the native stand-in reads:
//   struct { const char *link; const char *title; const char *message; const char *imageUrl; }
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential)]
public struct SharingRequest
{
    public string link;

    public string title;

    public string message;

    public string imageUrl;
}
