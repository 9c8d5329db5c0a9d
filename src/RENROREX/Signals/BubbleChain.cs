using System.Collections.Generic;

namespace RENROREX.Signals {

    /// <summary>
    /// Holds one signal per id.
    /// </summary>
    public class BubbleChain {

        private static readonly BubbleChain _global = new BubbleChain();

        private readonly Dictionary<string, BubbleSignal> _signals = new Dictionary<string, BubbleSignal>();

        public static BubbleChain global {
            get { return _global; }
        }

        /// <summary>
        /// The first call for an id creates its signal; later calls return the same one.
        /// </summary>
        public T GetSignal<T>(string signalId) where T : BubbleSignal, new()
        {
            string key = signalId ?? string.Empty;
            BubbleSignal signal;
            T typed = null;
            if (_signals.TryGetValue(key, out signal)) {
                typed = signal as T;
            }
            if (typed == null) {
                typed = new T();
                _signals[key] = typed;
            }
            return typed;
        }
    }
}
