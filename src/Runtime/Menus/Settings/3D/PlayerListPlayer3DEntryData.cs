/*
 * Shows one player's row in a 3D player list: Setup fills the name and hides blocking on the local
 * player's own row, and the two state callbacks relabel the mute and block buttons.
 */
using Bowser.Interaction;
using TMPro;
using UnityEngine;

namespace Bowser.Menus {
    public class PlayerListPlayer3DEntryData : PlayerListPlayerEntryData {
        [SerializeField] private TextMeshPro nameLabel;
        public Selectable3D muteButton;
        [SerializeField] private TextMeshPro muteLabel;
        public Selectable3D reportButton;
        public Selectable3D blockButton;
        [SerializeField] private TextMeshPro blockLabel;

        public override void Setup(PlayerManager.NetworkedPlayer player, IPlayerListEntryDelegate playerListEntryDelegate) {
            base.Setup(player, playerListEntryDelegate);
            nameLabel.text = player.playerName;
            // The local player's own row gets no block button.
            blockButton.gameObject.SetActive(!player.isLocalPlayer);
        }

        public override void OnMuteStateUpdated(bool isMuted) {
            // Labels name the next action, so a muted player's button reads "Unmute".
            muteLabel.text = isMuted ? "Unmute" : "Mute";
        }

        public override void OnBlockedStateUpdated(bool isBlocked) {
            blockLabel.text = isBlocked ? "Unblock" : "Block";
        }
    }
}
