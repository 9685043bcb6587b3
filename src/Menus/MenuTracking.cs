/*
 * Implements both tracking interfaces by writing one line per call through BowserLog, the event's
 * name followed by its arguments separated by spaces; BowserApplication gives one instance to
 * every controller that tracks.
 */
using Bowser.Core;

namespace Bowser.Menus
{
    /// <summary>Logs each menu event.</summary>
    public class MenuTracking : IHandMenuTracking, IWristMenuTracking
    {
        public void HandMenuTabChanged(string tabId)
        {
            // MenuTracking is not a UnityEngine.Object, so BowserLog passes no context with these
            // lines.
            BowserLog.Log($"HandMenuTabChanged {tabId}", this);
        }

        public void HandMenuBlockAction(string tabId, bool newBlockState)
        {
            BowserLog.Log($"HandMenuBlockAction {tabId} {newBlockState}", this);
        }

        public void HandMenuMuteAction(string tabId, bool newMuteState)
        {
            BowserLog.Log($"HandMenuMuteAction {tabId} {newMuteState}", this);
        }

        public void HandMenuHelpPageChanged(string tabId, int pageIndex)
        {
            BowserLog.Log($"HandMenuHelpPageChanged {tabId} {pageIndex}", this);
        }

        /// <summary>
        /// For example, a tab ID, MusicVolume and 0.8 are logged as HandMenuSettingsChanged
        /// followed by those three values.
        /// </summary>
        public void HandMenuSettingsChanged(string tabId, string setting, string newValue)
        {
            BowserLog.Log($"HandMenuSettingsChanged {tabId} {setting} {newValue}", this);
        }

        public void OnShowWristMenu()
        {
            BowserLog.Log("OnShowWristMenu", this);
        }
    }
}
