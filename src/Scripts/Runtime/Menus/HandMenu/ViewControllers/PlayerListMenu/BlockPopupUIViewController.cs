/*
 * A popup for confirming that one player is blocked or unblocked. Populate sets the target, the
 * mode, a callback, the localized texts and the confirm stage, so it must be called before the
 * popup is shown. Confirm calls BlockManager with the player's actor number, fires the callback
 * once, then switches to the confirmed stage. Hide clears the target, callback and texts, and both
 * cancel and close hide the popup through the container.
 */
using Fidelity.Localization;
using PlayerManager;
using System;
using Bowser.Core;

namespace Bowser.Menus
{
	public class BlockPopupUIViewController : MenuViewController<BlockPopupUIViewData>
	{
		private BlockPopupUIViewData data;
		private BlockManager blockManager;
		private IPopupContainerController popupContainerController;
		private NetworkedPlayer targetPlayer;
		/// <summary>
		/// True blocks on confirm, false unblocks.
		/// </summary>
		private bool isBlockingTarget;
		private Locale locale;

		/// <summary>
		/// A one-shot callback, cleared once it fires and on Hide.
		/// </summary>
		private Action<NetworkedPlayer> onBlockChanged;

		public BlockPopupUIViewController(BlockPopupUIViewData blockPopupViewData,
				BlockManager blockManager,
				IPopupContainerController popupContainerController,
				Locale locale,
				IHandMenuTracking tracking)
				: base(blockPopupViewData, tracking)
		{
			data = blockPopupViewData;
			this.blockManager = blockManager;
			this.popupContainerController = popupContainerController;
			this.locale = locale;

			data.confirmButton.onClick.AddListener(OnConfirm);
			data.cancelButton.onClick.AddListener(OnClose);
			data.closeButton.onClick.AddListener(OnClose);
		}

		private void OnClose()
		{
			popupContainerController.HidePopup(this);
		}

		private void OnConfirm()
		{
			if (isBlockingTarget)
			{
				// This needs Populate since the last Hide, because Hide sets targetPlayer to null.
				blockManager.BlockPlayer(targetPlayer.actorNumber);
			}
			else
			{
				blockManager.UnblockPlayer(targetPlayer.actorNumber);
			}

			if (onBlockChanged != null)
			{
				onBlockChanged.Invoke(targetPlayer);
				// Cleared so that repeated confirms notify only once.
				onBlockChanged = null;
			}

			SetHasConfirmedChoice(true);
		}

		private void SetHasConfirmedChoice(bool hasConfirmed)
		{
			// The two stages are mutually exclusive: exactly one root is active.
			data.confirmRoot.gameObject.SetActive(!hasConfirmed);
			data.confirmedRoot.gameObject.SetActive(hasConfirmed);
		}

		public override void Hide()
		{
			targetPlayer = null;
			onBlockChanged = null;
			data.blockPlayerText.text = string.Empty;
			data.blockedPlayerText.text = string.Empty;
			base.Hide();
		}

		public override void Show()
		{
			base.Show();
		}

		public void Populate(NetworkedPlayer target, bool isBlockingTarget, Action<NetworkedPlayer> onBlockChanged)
		{
			targetPlayer = target;
			this.isBlockingTarget = isBlockingTarget;
			this.onBlockChanged = onBlockChanged;

			var playerName = target.playerName;

			// "{0}" is replaced literally rather than through string.Format; for example, "Block
			// {0}?" with name Player1 gives "Block Player1?".
			data.blockPlayerText.text = locale.GetString(data.confirmBlockPlayerStringId).Replace("{0}", playerName);
			data.blockedPlayerText.text = locale.GetString(data.confirmedBlockPlayerStringId).Replace("{0}", playerName);

			SetHasConfirmedChoice(false);
		}
	}
}
