/*
 * Renders a player list row with TextMeshPro labels and UI buttons. Setup fills the name, clears
 * the secondary text, decides which buttons appear and wires their clicks to the base forwarding
 * methods. Later state updates swap the mute icons and fade the row when the player is blocked.
 */
using Bowser.Interaction;
using InspectorToolkit;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Void = InspectorToolkit.Void;

namespace Bowser.Menus {
   public class PlayerListPlayerUIEntryData : PlayerListPlayerEntryData {
        [SerializeField] private TextMeshProUGUI nameLabel;
        [SerializeField] private TextMeshProUGUI secondaryInformationLabel;
        
        [SerializeField] private Button muteButton;
        [SerializeField] private GameObject muteActiveObject;
        [SerializeField] private GameObject muteInactiveObject;
        [SerializeField] private Button reportButton;
        [SerializeField] private Button blockButton;
        [SerializeField] private float blockedEntryAlpha = 0.5f;
        [SerializeField] private CanvasGroup[] entryCanvasGroups;

        #region Functions
        public override void Setup(PlayerManager.NetworkedPlayer player, IPlayerListEntryDelegate playerListEntryDelegate) {
            base.Setup(player, playerListEntryDelegate);
            nameLabel.text = player.playerName;
            secondaryInformationLabel.text = string.Empty;
            // Report is hidden for every player because this flag is false; block is shown for
            // everyone except the local player. The mute button's visibility is left unchanged.
            bool shouldShowReportButton = false;
            bool shouldShowBlockButton = true;
            reportButton.gameObject.SetActive(shouldShowReportButton && !player.isLocalPlayer);
            blockButton.gameObject.SetActive(shouldShowBlockButton && !player.isLocalPlayer);
            // AddListener appends, so calling Setup twice on the same row makes each click run its
            // handler twice.
            this.muteButton.onClick.AddListener(OnMutePressed);
            this.reportButton.onClick.AddListener(OnReportPressed);
            this.blockButton.onClick.AddListener(OnBlockPressed);
        }
        
        public override void UpdatePlayerSecondaryInformation(string text) {
            secondaryInformationLabel.text = text;
        }

        public override void OnMuteStateUpdated(bool isMuted) {
            muteActiveObject.SetActive(isMuted);
            muteInactiveObject.SetActive(!isMuted);
        }

        public override void OnBlockedStateUpdated(bool isBlocked) {
            foreach (CanvasGroup canvasGroup in entryCanvasGroups) {
                // Every canvas group gets the same alpha: blockedEntryAlpha (0.5 by default) when
                // blocked, fully opaque otherwise.
                canvasGroup.alpha = isBlocked ? this.blockedEntryAlpha : 1;
            }
        }
        #endregion
    }
}
