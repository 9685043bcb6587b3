/*
 * Holds one named value and a multicast callback chain. SetValue stores the value before calling
 * every callback with it, and AddCallbackAndCallNow also hands the current value to the new
 * callback at once.
 */
using System;

namespace Bowser.Settings
{
    public class Setting<T>
    {
        public readonly string key;
        public T value { get; private set; }

        private Action<T> callbacks;

        public Setting(string key, T defaultValue)
        {
            this.key = key;
            value = defaultValue;
        }

        /// <summary>Calls the callbacks even when the value is the same.</summary>
        public void SetValue(T newValue)
        {
            value = newValue;
            callbacks?.Invoke(newValue);
        }

        public void AddCallback(Action<T> callback)
        {
            callbacks += callback;
        }

        public void AddCallbackAndCallNow(Action<T> callback)
        {
            AddCallback(callback);
            callback(value);
        }
    }
}
