// Stand-in for the Milenor SDK's missing managed part: SkyUtil, the JSON conversions of the
// assets service (over Newtonsoft.Json) and the screen size handed to the channel view.
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Milenor;

public class SkyUtil
{
    /// <summary>
    /// ["a","b",...]; null stays null.
    /// </summary>
    public static string arrayToJson(string[] array)
    {
        if (array == null)
        {
            return null;
        }
        return JsonConvert.SerializeObject(array, Formatting.None);
    }

    /// <summary>
    /// A JSON object as name → string (non-string values as their JSON text); empty when the
    /// text is not a JSON object.
    /// </summary>
    public static Dictionary<string, string> jsonToDictionary(string json)
    {
        var dictionary = new Dictionary<string, string>();
        JObject obj = JsonText.Parse(json) as JObject;
        if (obj != null)
        {
            foreach (JProperty property in obj.Properties())
            {
                dictionary[property.Name] = JsonText.AsString(property.Value);
            }
        }
        return dictionary;
    }

    /// <summary>
    /// A JSON array as strings (non-string items as their JSON text); empty when the text is
    /// not a JSON array.
    /// </summary>
    public static string[] jsonToArray(string json)
    {
        var items = new List<string>();
        JArray array = JsonText.Parse(json) as JArray;
        if (array != null)
        {
            foreach (JToken item in array)
            {
                items.Add(JsonText.AsString(item));
            }
        }
        return items.ToArray();
    }

    public static int GetScreenWidth()
    {
        return UnityEngine.Screen.width;
    }

    public static int GetScreenHeight()
    {
        return UnityEngine.Screen.height;
    }
}
