using System;
using System.Globalization;
using UnityEngine;

namespace RENROREX.Misc {

    /// <summary>
    /// Typed values kept in PlayerPrefs as invariant-culture strings.
    /// </summary>
    public static class DefaultSave {

        public static void SaveValue<T>(string key, T value)
        {
            string text;
            object boxed = value;
            if (boxed is float || boxed is double) {
                // "R" round-trips every float and double exactly.
                text = ((IFormattable)boxed).ToString("R", CultureInfo.InvariantCulture);
            }
            else {
                text = Convert.ToString(boxed, CultureInfo.InvariantCulture);
            }
            PlayerPrefs.SetString(key, text);
            PlayerPrefs.Save();
        }

        /// <summary>
        /// A key never saved reads as default(T).
        /// </summary>
        public static T GetSaveValue<T>(string key)
        {
            if (!PlayerPrefs.HasKey(key)) {
                return default(T);
            }
            return (T)Convert.ChangeType(PlayerPrefs.GetString(key), typeof(T), CultureInfo.InvariantCulture);
        }
    }
}
