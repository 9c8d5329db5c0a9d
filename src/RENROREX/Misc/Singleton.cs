/*
 * A generic MonoBehaviour, typed by another MonoBehaviour, that declares no members.
 */
using UnityEngine;

namespace RENROREX.Misc {

    public class Singleton<T> : MonoBehaviour where T : MonoBehaviour {
    }
}
