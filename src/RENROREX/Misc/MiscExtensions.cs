using System;
using System.Globalization;

namespace RENROREX.Misc {

    public static class MiscExtensions {

        private static readonly DateTime UnixEpoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

        /// <summary>
        /// Whole seconds since 1970-01-01 UTC. A local or unspecified time is converted to UTC
        /// first.
        /// </summary>
        public static long ToUnixTimestamp(this DateTime dateTime)
        {
            return (long)Math.Floor((dateTime.ToUniversalTime() - UnixEpoch).TotalSeconds);
        }

        /// <summary>
        /// Groups of three digits separated by commas: 12345 gives "12,345".
        /// </summary>
        public static string SeparateWithCommas(this int value)
        {
            return value.ToString("N0", CultureInfo.InvariantCulture);
        }
    }
}
