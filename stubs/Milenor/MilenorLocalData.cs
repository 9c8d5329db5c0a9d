// Stand-in for the Milenor SDK's missing managed part: MilenorLocalData, the profile JSON of a
// social network connection that MilenorFriends hands to MilenorSocialNetworkProfile. It reads
// like a JSONObjectHandler (data["key"], Keys, Dictionary).
namespace Milenor
{
    public class MilenorLocalData : JSONObjectHandler
    {
        public MilenorLocalData(string json) : base(json)
        {
        }
    }
}
