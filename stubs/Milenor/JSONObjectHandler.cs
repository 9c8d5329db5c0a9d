// Stand-in for the Milenor SDK's missing managed part: Milenor.JSONObjectHandler, a read-only
// view of parsed JSON (over Newtonsoft.Json). h["key"] gives the member as a handler (null when
// missing or JSON null), which converts to string: a string value as itself, anything else as
// its JSON text ("1234" for a number).
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Milenor
{
    public class JSONObjectHandler
    {
        private readonly JToken _token;

        /// <summary>
        /// Invalid JSON gives an empty handler (no keys, no dictionary).
        /// </summary>
        public JSONObjectHandler(string json)
        {
            _token = JsonText.Parse(json);
        }

        internal JSONObjectHandler(JToken token)
        {
            _token = token;
        }

        public JSONObjectHandler this[string key]
        {
            get
            {
                JObject obj = _token as JObject;
                JToken value;
                if (obj == null || key == null || !obj.TryGetValue(key, out value) || value.Type == JTokenType.Null)
                {
                    return null;
                }
                return new JSONObjectHandler(value);
            }
        }

        /// <summary>
        /// The member names when this is a JSON object; empty otherwise.
        /// </summary>
        public ICollection<string> Keys
        {
            get
            {
                JObject obj = _token as JObject;
                if (obj == null)
                {
                    return new List<string>();
                }
                return obj.Properties().Select(p => p.Name).ToList();
            }
        }

        /// <summary>
        /// The object's members as MiniJSON gives them (nested Dictionary/List/long/double/
        /// string/bool/null); null when this is not a JSON object.
        /// </summary>
        public Dictionary<string, object> Dictionary
        {
            get
            {
                if (!(_token is JObject))
                {
                    return null;
                }
                return MiniJSON.Json.Deserialize(_token.ToString(Formatting.None)) as Dictionary<string, object>;
            }
        }

        public static implicit operator string(JSONObjectHandler handler)
        {
            if (ReferenceEquals(handler, null))
            {
                return null;
            }
            return JsonText.AsString(handler._token);
        }

        public override string ToString()
        {
            return _token == null ? "" : _token.ToString(Formatting.None);
        }
    }
}
