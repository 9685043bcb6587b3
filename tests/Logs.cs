using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

// The engine stand-in and the Locale are static, as in Unity: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Bowser.Tests
{
    /// <summary>Collects what is logged while it is alive, as "Type: message".</summary>
    public sealed class Logs : IDisposable
    {
        /// <summary>
        /// One line per message, for example "Log: HandMenuTabChanged settings" or "Warning: Cannot
        /// hide popup ...".
        /// </summary>
        public readonly List<string> messages = new List<string>();

        public Logs() => Application.logMessageReceived += OnLog;

        /// <summary>
        /// logMessageReceived is static, so without this handler removal a later test's messages
        /// would still land in this list.
        /// </summary>
        public void Dispose() => Application.logMessageReceived -= OnLog;

        private void OnLog(string condition, string stackTrace, LogType type) => messages.Add($"{type}: {condition}");
    }
}
