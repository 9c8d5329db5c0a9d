/*
 * Static logging entry points d, w and e with empty bodies. DebugLogEnabled can be set but not
 * read.
 */
using UnityEngine;

namespace GooglePlayGames.OurUtils
{
    public class Logger
    {
        private static bool debugLogEnabled = false;

        private static string LOG_PREF = null;

        public static bool DebugLogEnabled {
            set { debugLogEnabled = value; }
        }

        public static void d(string msg) {}

        public static void w(string msg) {}

        public static void e(string msg) {}
    }
}
