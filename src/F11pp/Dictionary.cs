using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace F11pp {

    /// <summary>
    /// Read access to the keys of a JSON object.
    /// </summary>
    public class Dictionary {

        private readonly JObject _values;

        /// <summary>
        /// Text that is not a JSON object gives an empty dictionary.
        /// </summary>
        public Dictionary(string json)
        {
            JObject values = null;
            if (!string.IsNullOrEmpty(json)) {
                try {
                    values = JObject.Parse(json);
                }
                catch (JsonException) {
                }
            }
            _values = values ?? new JObject();
        }

        /// <summary>
        /// A missing key, a null value or a value that does not convert to T gives default(T).
        /// </summary>
        public T ObjectFromKey<T>(string key)
        {
            JToken token;
            if (key == null || !_values.TryGetValue(key, out token) || token.Type == JTokenType.Null) {
                return default(T);
            }

            try {
                return token.ToObject<T>();
            }
            catch (JsonException) {
            }
            catch (FormatException) {
            }
            catch (InvalidCastException) {
            }
            catch (OverflowException) {
            }
            catch (ArgumentException) {
            }
            return default(T);
        }
    }
}
