// Stand-in for MiniJSON (Json.Deserialize/Serialize): hands on to Newtonsoft.Json.
// Deserialize gives nested Dictionary<string,object> / List<object> / long / double / string /
// bool / null, as MiniJSON does; invalid JSON gives null.
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace MiniJSON
{
    public static class Json
    {
        public static object Deserialize(string json)
        {
            JToken token = Milenor.JsonText.Parse(json);
            return token == null ? null : ToPlain(token);
        }

        public static string Serialize(object obj)
        {
            // Serialize differs from MiniJSON, which writes a value that is not a string, number,
            // bool, dictionary or list as its ToString() text in quotes; Newtonsoft here writes
            // such objects with their public members, and enums as numbers.
            return JsonConvert.SerializeObject(obj, Formatting.None);
        }

        private static object ToPlain(JToken token)
        {
            switch (token.Type)
            {
                case JTokenType.Object:
                    var dictionary = new Dictionary<string, object>();
                    foreach (JProperty property in ((JObject)token).Properties())
                    {
                        dictionary[property.Name] = ToPlain(property.Value);
                    }
                    return dictionary;
                case JTokenType.Array:
                    var list = new List<object>();
                    foreach (JToken item in (JArray)token)
                    {
                        list.Add(ToPlain(item));
                    }
                    return list;
                case JTokenType.Integer:
                    object value = ((JValue)token).Value;
                    // Integers beyond long come as BigInteger; MiniJSON reads those as double.
                    if (value is long)
                    {
                        return value;
                    }
                    return token.ToObject<double>();
                case JTokenType.Float:
                    return token.ToObject<double>();
                case JTokenType.Boolean:
                    return token.ToObject<bool>();
                case JTokenType.Null:
                case JTokenType.Undefined:
                    return null;
                default:
                    return token.ToObject<string>();
            }
        }
    }
}
