/*
 * Forwards messages to Unity's Debug log at three levels; a context that is not a
 * UnityEngine.Object becomes null.
 */
using UnityEngine;

namespace Bowser.Core
{
    public static class BowserLog
    {
        public static void Log(string message, object context)
        {
            Debug.Log(message, context as Object);
        }

        public static void LogWarning(string message, object context)
        {
            Debug.LogWarning(message, context as Object);
        }

        public static void LogError(string message, object context)
        {
            Debug.LogError(message, context as Object);
        }
    }
}
