/*
 * Notified when a player list entry is added, identified by the player's actor number.
 */
namespace Bowser.Menus
{
    public interface IPlayerSecondaryInfoProvider
    {
        void OnPlayerEntryAdded(int actorNumber);
    }
}
