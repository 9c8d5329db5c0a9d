using Newtonsoft.Json.Linq;

namespace F11pp {

    /// <summary>
    /// Read access to the keys of a JSON object.
    /// </summary>
    public class Dictionary {

        private readonly JObject _values;

        public Dictionary(string json)
        {
            _values = JObject.Parse(json);
        }

        /// <summary>
        /// A missing key gives default(T).
        /// </summary>
        public T ObjectFromKey<T>(string key)
        {
            JToken token;
            return _values.TryGetValue(key, out token) ? token.ToObject<T>() : default(T);
        }
    }
}
