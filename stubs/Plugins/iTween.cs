// Stand-in for iTween (tweening plugin): ShakePosition and Count only.
// A shake is recorded per target with the Time.time at which it ends; it moves nothing.
using System.Collections.Generic;
using UnityEngine;

public class iTween : MonoBehaviour
{
    // End time (in Time.time) of the shake running on each target. A new shake on a target
    // replaces the one already running there.
    private static readonly Dictionary<GameObject, float> _shakeEndTimes = new Dictionary<GameObject, float>();

    public static void ShakePosition(GameObject target, Vector3 amount, float time)
    {
        if (ReferenceEquals(target, null))
        {
            return;
        }
        _shakeEndTimes[target] = Time.time + time;
    }

    /// <summary>
    /// The number of tweens still running on the target.
    /// </summary>
    public static int Count(GameObject target)
    {
        RemoveFinished();
        if (ReferenceEquals(target, null))
        {
            return 0;
        }
        return _shakeEndTimes.ContainsKey(target) ? 1 : 0;
    }

    private static void RemoveFinished()
    {
        float now = Time.time;
        List<GameObject> finished = null;
        foreach (KeyValuePair<GameObject, float> entry in _shakeEndTimes)
        {
            // A destroyed target compares equal to null: its tween ends with it.
            if (entry.Value <= now || entry.Key == null)
            {
                if (finished == null)
                {
                    finished = new List<GameObject>();
                }
                finished.Add(entry.Key);
            }
        }
        if (finished != null)
        {
            foreach (GameObject target in finished)
            {
                _shakeEndTimes.Remove(target);
            }
        }
    }
}
