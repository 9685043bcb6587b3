/*
 * The 3D player list variant. Selectable3D previous and next buttons step the player list paging.
 * After the base setup, each entry that is a 3D entry has its mute, report and block buttons wired
 * to that entry's handlers.
 */
using Bowser.Core;
using Bowser.Interaction;
using Bowser.UI3D;
using Fidelity.Localization;
using PlayerManager;

namespace Bowser.Menus
{
	public class PlayerListMenu3DViewController : PlayerListMenuViewController
	{
		private readonly PlayerListMenu3DViewData viewData3D;

		public PlayerListMenu3DViewController(PlayerListMenu3DViewData viewData, PlayerManager.PlayerManager playerManager, INetworkedRoomData roomData, IMuteManager muteManager, IHandMenuTracking tracking)
				: base(viewData, playerManager, roomData, muteManager, tracking)
		{
			viewData3D = viewData;
			viewData3D.previousButton.AddOnClicked(() => viewData3D.playerListPagedContent.PreviousPage());
			viewData3D.nextButton.AddOnClicked(() => viewData3D.playerListPagedContent.NextPage());
		}

		protected override void SetupPlayerEntry(PlayerListPlayerEntryData playerEntry, NetworkedPlayer player)
		{
			base.SetupPlayerEntry(playerEntry, player);

			// Entries of any other type get only the base setup.
			if (playerEntry is PlayerListPlayer3DEntryData playerListEntry3D)
			{
				playerListEntry3D.muteButton.AddOnClicked(playerEntry.OnMutePressed);
				playerListEntry3D.reportButton.AddOnClicked(playerEntry.OnReportPressed);
				playerListEntry3D.blockButton.AddOnClicked(playerEntry.OnBlockPressed);
			}
		}
	}
}
