// Stand-in for the Milenor SDK's missing managed part: SocialService, the service a share or
// app request goes to (passed to native code as an int). The values follow
// MilenorSocialNetworkProfile.SocialNetwork.
public enum SocialService
{
    Unknown = 0,
    Facebook = 1,
    SinaWeibo = 2,
    Platform = 3,
    KakaoTalk = 4
}
