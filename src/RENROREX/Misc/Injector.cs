using System;
using System.Collections.Generic;
using RENROREX.Signals;

namespace RENROREX.Misc {

    /// <summary>
    /// Hands out one shared instance per type, created on the first request.
    /// </summary>
    public class Injector {

        private readonly Dictionary<Type, object> _instances = new Dictionary<Type, object>();

        /// <summary>
        /// BubbleSignal gives the global chain's GUI signal and IAppClockManager the app clock;
        /// no other type is injected.
        /// </summary>
        public T GetInstance<T>()
        {
            object instance;
            if (!_instances.TryGetValue(typeof(T), out instance)) {
                instance = CreateInstance(typeof(T));
                _instances[typeof(T)] = instance;
            }
            return (T)instance;
        }

        private static object CreateInstance(Type type)
        {
            if (type == typeof(BubbleSignal)) {
                return BubbleChain.global.GetSignal<BubbleSignal>(BubbleSettings.GUI_SIGNAL);
            }
            if (type == typeof(IAppClockManager)) {
                return new AppClockManager();
            }
            return null;
        }
    }
}
