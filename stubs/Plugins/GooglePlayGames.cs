// Stand-in for the Google Play Games plugin's GooglePlayGames.Api and GooglePlayGames.Impl
// namespaces: src imports the first and names Impl.GameServicesImpl; nothing more is used.
namespace GooglePlayGames.Api
{
}

namespace GooglePlayGames.Impl
{
    public class GameServicesImpl
    {
    }
}
