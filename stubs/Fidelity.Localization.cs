// Replacement for Fidelity.Localization, the maker's localisation library: a Locale that reads its table of
// texts from Localization.txt beside the build ("id=text" lines) and a LocalizedText that shows them.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using TMPro;
using UnityEngine;

namespace Fidelity.Localization
{
    public class Locale
    {
        private static Locale instance;
        public static Locale Instance => instance ??= new Locale(Path.Combine(AppContext.BaseDirectory, "Localization.txt"));

        private readonly Dictionary<string, string> texts;

        private Locale(string tablePath)
        {
            texts = File.ReadLines(tablePath).Select(line => line.Split(new[] { '=' }, 2)).Where(pair => pair.Length == 2)
                .ToDictionary(pair => pair[0].Trim(), pair => pair[1].Trim());
        }

        /// <summary>The text for that id, or the id itself when the table lacks it.</summary>
        public string GetString(string id) => texts.TryGetValue(id, out string text) ? text : id;
    }

    public class LocalizedText : MonoBehaviour
    {
        public void ShowString(string id) => ShowRawText(Locale.Instance.GetString(id));

        public void ShowRawText(string text) => GetComponent<TMP_Text>().text = text;
    }
}
