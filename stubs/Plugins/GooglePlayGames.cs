// Stand-in for the Google Play Games plugin's GooglePlayGames.Api and GooglePlayGames.Impl
// namespaces: src imports the first and names Impl.GameServicesImpl; nothing more is used.
namespace GooglePlayGames.Api
{
    // Makes the namespace exist for `using GooglePlayGames.Api;`.
    internal static class ApiNamespace
    {
    }
}

namespace GooglePlayGames.Impl
{
    public class GameServicesImpl
    {
    }
}
