/*
 * Receives hand menu events tagged with a tab id: tab switches, new block and mute states, and
 * help page and setting changes.
 */
namespace Bowser.Menus
{
    public interface IHandMenuTracking
    {
        void HandMenuTabChanged(string tabId);
        void HandMenuBlockAction(string tabId, bool newBlockState);
        void HandMenuMuteAction(string tabId, bool newMuteState);
        void HandMenuHelpPageChanged(string tabId, int pageIndex);
        void HandMenuSettingsChanged(string tabId, string setting, string newValue);
    }
}
