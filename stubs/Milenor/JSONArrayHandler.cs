// Stand-in for the Milenor SDK's missing managed part: Milenor.JSONArrayHandler, a JSON array
// enumerated as one JSONObjectHandler per item (over Newtonsoft.Json).
using System.Collections;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Milenor
{
    public class JSONArrayHandler : IEnumerable
    {
        private readonly JArray _array;

        /// <summary>
        /// Text that is not a JSON array gives an empty enumeration.
        /// </summary>
        public JSONArrayHandler(string json)
        {
            _array = JsonText.Parse(json) as JArray;
        }

        public IEnumerator GetEnumerator()
        {
            if (_array == null)
            {
                yield break;
            }
            foreach (JToken item in _array)
            {
                yield return new JSONObjectHandler(item);
            }
        }

        public override string ToString()
        {
            return _array == null ? "" : _array.ToString(Formatting.None);
        }
    }
}
