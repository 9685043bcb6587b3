/*
 * Specializes the player list controller for UI-typed view data. It hands every dependency to the
 * base constructor and keeps the typed view data in its own field. Its entry setup and teardown
 * overrides defer entirely to the base behaviour.
 */
using Bowser.Core;
using PlayerManager;
using Bowser;

namespace Bowser.Menus
{
	public class PlayerListMenuUIViewController : PlayerListMenuViewController
	{
		private readonly PlayerListMenuUIViewData viewDataUI;

		public PlayerListMenuUIViewController(
				PlayerListMenuUIViewData viewData, PlayerManager.PlayerManager playerManager, INetworkedRoomData roomData, IMuteManager muteManager, IHandMenuTracking tracking)
				: base(viewData, playerManager, roomData, muteManager, tracking)
		{
			viewDataUI = viewData;
		}

		protected override void SetupPlayerEntry(PlayerListPlayerEntryData playerEntry, NetworkedPlayer player)
		{
			base.SetupPlayerEntry(playerEntry, player);
		}

		protected override void TeardownPlayerEntry(PlayerListPlayerEntryData playerEntry)
		{
			base.TeardownPlayerEntry(playerEntry);
		}
	}
}
