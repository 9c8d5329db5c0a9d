/*
 * Aliases ClientImpl to Impl.GameServicesImpl and declares an empty internal factory class.
 */
using UnityEngine;

namespace GooglePlayGames
{
    using ClientImpl = Impl.GameServicesImpl;

    internal class PlayGamesClientFactory
    {
    }
}
