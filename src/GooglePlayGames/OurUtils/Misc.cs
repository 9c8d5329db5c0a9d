/*
 * CopyList takes destination and source lists, and its body is empty.
 */
using System.Collections.Generic;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames.OurUtils
{
    public class Misc
    {
        public static void CopyList<T>(List<T> destList, List<T> sourceList) {}
    }
}
