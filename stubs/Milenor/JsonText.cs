// Stand-in for the Milenor SDK's missing managed part: the JSON reading shared by SkyUtil,
// JSONObjectHandler and JSONArrayHandler (over Newtonsoft.Json).
using System.IO;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Milenor
{
    internal static class JsonText
    {
        /// <summary>
        /// The parsed value, or null when the text is null or not valid JSON. Strings stay
        /// strings (no dates are recognised).
        /// </summary>
        public static JToken Parse(string json)
        {
            if (json == null)
            {
                return null;
            }
            try
            {
                using (var reader = new JsonTextReader(new StringReader(json)))
                {
                    reader.DateParseHandling = DateParseHandling.None;
                    reader.FloatParseHandling = FloatParseHandling.Double;
                    JToken token = JToken.ReadFrom(reader);
                    if (reader.Read())
                    {
                        return null;
                    }
                    return token;
                }
            }
            catch (JsonException)
            {
                return null;
            }
        }

        /// <summary>
        /// A string value as itself, null as null, anything else as its JSON text
        /// (numbers as "1234", true as "true").
        /// </summary>
        public static string AsString(JToken token)
        {
            if (token == null || token.Type == JTokenType.Null || token.Type == JTokenType.Undefined)
            {
                return null;
            }
            if (token.Type == JTokenType.String)
            {
                return (string)((JValue)token).Value;
            }
            return token.ToString(Formatting.None);
        }
    }
}
