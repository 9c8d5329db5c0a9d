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
        /// BubbleSignal gives the global chain's GUI signal and IAppClockManager the app clock.
        /// Any other type gets an instance made by its parameterless constructor, or default(T)
        /// when it has none or is a UnityEngine.Object.
        /// </summary>
        public T GetInstance<T>()
        {
            object instance;
            if (!_instances.TryGetValue(typeof(T), out instance)) {
                instance = CreateInstance(typeof(T));
                _instances[typeof(T)] = instance;
            }
            return instance is T ? (T)instance : default(T);
        }

        private static object CreateInstance(Type type)
        {
            if (type == typeof(BubbleSignal)) {
                return BubbleChain.global.GetSignal<BubbleSignal>(BubbleSettings.GUI_SIGNAL);
            }
            if (type == typeof(IAppClockManager)) {
                return new AppClockManager();
            }
            if (type.IsAbstract || type.IsInterface || typeof(UnityEngine.Object).IsAssignableFrom(type)) {
                return null;
            }
            if (!type.IsValueType && type.GetConstructor(Type.EmptyTypes) == null) {
                return null;
            }
            return Activator.CreateInstance(type);
        }
    }
}
