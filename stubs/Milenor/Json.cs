// Stand-in for the Milenor SDK's missing managed part: Milenor.Json, which serialises the
// analytics parameters (over Newtonsoft.Json).
using Newtonsoft.Json;

namespace Milenor
{
    public static class Json
    {
        public static string Serialize(object obj)
        {
            return JsonConvert.SerializeObject(obj, Formatting.None);
        }
    }
}
