/*
 * Handles the mute, block and report buttons of a player list entry for one networked player.
 */
namespace Bowser.Menus
{
    public interface IPlayerListEntryDelegate
    {
        void OnMutePressed(PlayerManager.NetworkedPlayer player);
        void OnBlockPressed(PlayerManager.NetworkedPlayer player);
        void OnReportPressed(PlayerManager.NetworkedPlayer player);
    }
}
