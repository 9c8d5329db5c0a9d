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
            BubbleSignal signal;
            if (!_signals.TryGetValue(signalId, out signal)) {
                _signals[signalId] = signal = new T();
            }
            return (T)signal;
        }
    }
}
