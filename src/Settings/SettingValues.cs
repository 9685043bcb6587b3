/*
 * Cycles a Setting through the dictionary's keys, wrapping at both ends, and writes each step
 * through SetValue so the setting's callbacks fire. The key list is copied once, so a new key
 * added by ReplaceStringId never becomes a step. index starts at 0, whatever the setting holds,
 * until SetIndexFromSettingValue aligns it.
 */
using System.Collections.Generic;
using System.Linq;

namespace Bowser.Settings
{
    /// <summary>Steps a setting through the values of a dictionary, in its order, each with the string id shown for it.</summary>
    public class SettingValues<T>
    {
        public readonly Setting<T> setting;
        public bool setRawText;

        private readonly Dictionary<T, string> stringIds;
        private readonly List<T> values;
        private int index;

        public SettingValues(Setting<T> setting, Dictionary<T, string> stringIds, bool setRawText = false)
        {
            this.setting = setting;
            this.stringIds = stringIds;
            this.setRawText = setRawText;
            values = stringIds.Keys.ToList();
        }

        public void Next()
        {
            index = (index + 1) % values.Count;
            setting.SetValue(values[index]);
        }

        public void Previous()
        {
            // Adding Count before subtracting keeps the result non-negative: with 3 values and
            // index 0, (0 + 3 - 1) % 3 = 2.
            index = (index + values.Count - 1) % values.Count;
            setting.SetValue(values[index]);
        }

        public string GetLocalizedStringId(T value)
        {
            return stringIds[value];
        }

        public void SetIndexFromSettingValue(T value)
        {
            // A value that is not a key gives -1, so the next Next lands on index 0.
            index = values.IndexOf(value);
        }

        public void ReplaceStringId(T value, string stringId)
        {
            stringIds[value] = stringId;
        }
    }
}
