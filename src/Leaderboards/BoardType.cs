/*
 * An enum for leaderboard board kinds that declares no members.
 */
namespace Leaderboards {

    public enum BoardType {
    }
}
