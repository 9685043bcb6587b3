/*
 * Blockers are kept in a set, so one object added twice needs only one RemoveBlocker, and removing
 * an object that never blocked changes nothing.
 */
using System.Collections.Generic;

namespace Bowser.Menus
{
    /// <summary>The wrist menu is available while nothing blocks it.</summary>
    public class WristMenuBlockerHandler
    {
        public bool IsMenuAvailable => blockers.Count == 0;

        private readonly HashSet<object> blockers = new HashSet<object>();

        public void AddBlocker(object blocker)
        {
            blockers.Add(blocker);
        }

        public void RemoveBlocker(object blocker)
        {
            blockers.Remove(blocker);
        }
    }
}
