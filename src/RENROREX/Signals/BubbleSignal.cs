using System.Collections.Generic;
using UnityEngine;

namespace RENROREX.Signals {

    /// <summary>
    /// Delivers messages to every IChainListener component in the scene and to the listeners
    /// added with AddListener.
    /// </summary>
    public class BubbleSignal {

        private readonly List<IChainListener> _listeners = new List<IChainListener>();

        /// <summary>
        /// A listener added twice is kept once.
        /// </summary>
        public void AddListener(IChainListener listener)
        {
            if (listener != null && !ContainsListener(_listeners, listener)) {
                _listeners.Add(listener);
            }
        }

        public void RemoveListener(IChainListener listener)
        {
            _listeners.Remove(listener);
        }

        /// <summary>
        /// One pass: each live listener gets the message once, even when it is both in the scene
        /// and added with AddListener. Returns true only when a listener took the message: an
        /// AchievementUnlockEvent that completed an achievement; no other message is taken.
        /// </summary>
        public bool Dispatch<T>(T message)
        {
            List<IChainListener> targets = new List<IChainListener>();

            MonoBehaviour[] behaviours = Object.FindObjectsOfType<MonoBehaviour>();
            if (behaviours != null) {
                foreach (MonoBehaviour behaviour in behaviours) {
                    IChainListener listener = behaviour as IChainListener;
                    if (listener != null && !ContainsListener(targets, listener)) {
                        targets.Add(listener);
                    }
                }
            }

            foreach (IChainListener listener in _listeners) {
                if (!ContainsListener(targets, listener)) {
                    targets.Add(listener);
                }
            }

            foreach (IChainListener listener in targets) {
                // A listener destroyed before or during the pass is skipped.
                if (IsLive(listener)) {
                    listener.Listen(message);
                }
            }

            AchievementUnlockEvent unlock = message as AchievementUnlockEvent;
            return unlock != null && unlock.Taken;
        }

        private static bool ContainsListener(List<IChainListener> list, IChainListener listener)
        {
            foreach (IChainListener item in list) {
                if (ReferenceEquals(item, listener)) {
                    return true;
                }
            }
            return false;
        }

        private static bool IsLive(IChainListener listener)
        {
            Object unityObject = listener as Object;
            return ReferenceEquals(unityObject, null) || unityObject != null;
        }
    }
}
