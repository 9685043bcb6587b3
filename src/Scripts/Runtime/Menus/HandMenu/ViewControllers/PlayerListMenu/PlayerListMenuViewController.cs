/*
 * Keeps a hand-menu list of player rows in step with the player manager's roster, creating one
 * prefab instance per actor number and destroying rows for players who leave. The constructor
 * subscribes to roster and mute events, and Stop unsubscribes from them. Blocking and
 * secondary-info support are injected after construction. Rows call back through
 * IPlayerListEntryDelegate for mute and block presses, and the controller updates the managers,
 * the row's display and tracking.
 */
using Bowser.Core;
using Bowser;
using PlayerManager;
using System.Collections.Generic;

namespace Bowser.Menus
{
	public class PlayerListMenuViewController : MenuViewController<PlayerListMenuViewData>, IPlayerListEntryDelegate
	{
		private readonly PlayerManager.PlayerManager playerManager;
		private readonly INetworkedRoomData roomData;
		private readonly IMuteManager muteManager;

		/// <summary>
		/// Maps each actor number to its on-screen row and is the only record of which players have
		/// rows; it is presized to the maximum player count.
		/// </summary>
		private Dictionary<int, PlayerListPlayerEntryData> idToEntry;
		private IBlockPlayer blockManager;
		private BlockPopupUIViewController confirmBlockController;
		private BlockPopupUIViewController confirmUnblockController;
		private IPopupContainerController popupController;
		private IPlayerSecondaryInfoProvider secondaryInfoProvider;

		/// <summary>
		/// Captured once at construction and used to route local mute changes to the local player's
		/// row.
		/// </summary>
		private int localPlayerActorNumber;

		public PlayerListMenuViewController(
				PlayerListMenuViewData viewData,
				PlayerManager.PlayerManager playerManager,
				INetworkedRoomData roomData,
				IMuteManager muteManager,
				IHandMenuTracking tracking)
				: base(viewData, tracking)
		{
			this.playerManager = playerManager;
			this.muteManager = muteManager;
			this.roomData = roomData;
			idToEntry = new Dictionary<int, PlayerListPlayerEntryData>(playerManager.MaxPlayerCount);

			playerManager.OnPlayerListUpdated += OnPlayerListUpdated;
			localPlayerActorNumber = playerManager.LocalPlayerActorNumber;

			viewData.roomCodeLabel.text = this.roomData.RoomCode;
			muteManager.onMuteStateChanged += OnMuteStateChanged;
		}

		/// <summary>
		/// Block state is applied in SetupPlayerEntry only when blockManager is set, so rows
		/// created before this call show no blocked state until they are recreated.
		/// </summary>
		public void AddBlockingSupport(
			IBlockPlayer blockManager,
			BlockPopupUIViewController confirmBlockController,
			BlockPopupUIViewController confirmUnblockController,
			IPopupContainerController popupController)
		{
			this.blockManager = blockManager;
			this.confirmBlockController = confirmBlockController;
			this.confirmUnblockController = confirmUnblockController;
			this.popupController = popupController;
		}

		public void AddPlayerSecondaryInfoProvider(IPlayerSecondaryInfoProvider playerSecondaryInfoProvider)
		{
			secondaryInfoProvider = playerSecondaryInfoProvider;
		}

		public override void Stop()
		{
			base.Stop();
			playerManager.OnPlayerListUpdated -= OnPlayerListUpdated;
			muteManager.onMuteStateChanged -= OnMuteStateChanged;
		}

		/// <summary>
		/// Actor numbers without a row are ignored.
		/// </summary>
		public void TrySettingPlayerSecondaryInfo(int actorNumber, string text)
		{
			if (idToEntry.TryGetValue(actorNumber, out PlayerListPlayerEntryData entry))
			{
				entry.UpdatePlayerSecondaryInformation(text);
			}
		}

		private void OnPlayerListUpdated(ICollection<NetworkedPlayer> players)
		{
			// Starts by treating every existing row as stale, then strikes each actor still in the
			// roster. With rows {1,2,3} and roster {2,3,4}, actor 4 is added, 2 and 3 are struck,
			// and 1 is removed.
			var playersToRemove = new List<int>(idToEntry.Keys);

			foreach (NetworkedPlayer player in players)
			{
				if (!idToEntry.ContainsKey(player.actorNumber))
				{
					AddPlayerEntry(player);
				}
				else
				{
					playersToRemove.Remove(player.actorNumber);
				}
			}

			// This iterates the copied key list, so removing from idToEntry inside the loop does
			// not disturb the enumeration.
			foreach (int actorNumber in playersToRemove)
			{
				RemovePlayerEntry(actorNumber);
			}

			// Produces text such as "3/8".
			ViewData.playerCountLabel.text = $"{playerManager.PlayerCount}/{playerManager.MaxPlayerCount}";
		}

		private void AddPlayerEntry(NetworkedPlayer player)
		{
			PlayerListPlayerEntryData playerEntry = UnityEngine.Object.Instantiate(ViewData.playerEntryPrefab, ViewData.playerListContainer);

			if (player.isLocalPlayer)
			{
				// Moves the local player's row to the top of the container's children.
				playerEntry.transform.SetAsFirstSibling();
			}

			playerEntry.transform.ResetTransform();
			SetupPlayerEntry(playerEntry, player);
			// Add throws on a duplicate key; OnPlayerListUpdated calls this only for actor numbers
			// that are not yet present.
			idToEntry.Add(player.actorNumber, playerEntry);

			// Runs after registration, so a provider reacting here can already reach the row
			// through TrySettingPlayerSecondaryInfo.
			secondaryInfoProvider?.OnPlayerEntryAdded(player.actorNumber);
		}

		protected virtual void SetupPlayerEntry(PlayerListPlayerEntryData playerEntry, NetworkedPlayer player)
		{
			playerEntry.Setup(player, this);

			playerEntry.OnMuteStateUpdated(muteManager.IsPlayerMuted(player.actorNumber));

			if (blockManager != null)
			{
				playerEntry.OnBlockedStateUpdated(blockManager.HasLocalPlayerBlockedPlayer(player));
			}
		}

		private void RemovePlayerEntry(int playerActorNumber)
		{
			// The indexer requires the key to be present; callers pass only keys taken from
			// idToEntry.
			PlayerListPlayerEntryData playerEntry = idToEntry[playerActorNumber];
			TeardownPlayerEntry(playerEntry);

			// Unity's overloaded equality makes an already-destroyed row compare equal to null, so
			// Destroy is skipped for it.
			if (playerEntry != null && playerEntry.gameObject != null)
			{
				UnityEngine.Object.Destroy(playerEntry.gameObject);
			}

			idToEntry.Remove(playerActorNumber);
		}

		protected virtual void TeardownPlayerEntry(PlayerListPlayerEntryData playerEntry)
		{
		}

		void IPlayerListEntryDelegate.OnMutePressed(NetworkedPlayer player)
		{
			// Inverts the current state, so a muted player becomes unmuted.
			bool isMuted = !muteManager.IsPlayerMuted(player.actorNumber);
			muteManager.SetPlayerMuted(player.actorNumber, isMuted, "MutedByManager", true);
			idToEntry[player.actorNumber].OnMuteStateUpdated(isMuted);

			tracking.HandMenuMuteAction(ViewData.tabId, isMuted);
		}

		/// <summary>
		/// The event carries only a bool, which is applied to the local player's row.
		/// </summary>
		private void OnMuteStateChanged(bool muteState)
		{
			idToEntry[localPlayerActorNumber].OnMuteStateUpdated(muteState);
		}

		void IPlayerListEntryDelegate.OnBlockPressed(NetworkedPlayer player)
		{
			if (blockManager == null)
			{
				BowserLog.LogWarning("Blocking functionality has not been added to"
									 + " the player list, ignoring request!", this);
				return;
			}

			// The bool passed to Populate selects the direction: false for unblock, true for
			// block.
			if (blockManager.HasLocalPlayerBlockedPlayer(player))
			{
				confirmUnblockController.Populate(player, false, OnBlockChanged);
				popupController.ShowPopup(confirmUnblockController);
			}
			else
			{
				confirmBlockController.Populate(player, true, OnBlockChanged);
				popupController.ShowPopup(confirmBlockController);
			}
		}

		/// <summary>
		/// Reads the resulting state back from the block manager and skips players whose row has
		/// already been removed.
		/// </summary>
		private void OnBlockChanged(NetworkedPlayer player)
		{
			if (idToEntry.TryGetValue(player.actorNumber, out PlayerListPlayerEntryData entry))
			{
				bool isBlocked = blockManager.HasLocalPlayerBlockedPlayer(player);
				entry.OnBlockedStateUpdated(isBlocked);

				tracking.HandMenuBlockAction(ViewData.tabId, isBlocked);
			}
		}

		void IPlayerListEntryDelegate.OnReportPressed(NetworkedPlayer player)
		{

		}
	}
}
