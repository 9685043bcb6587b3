/*
 * Base for one player's row in a player list. Setup stores the networked player and a delegate,
 * and the mute, report and block button methods forward that stored player to the delegate.
 * Subclasses render mute, block and secondary-info state.
 */
using Bowser.Interaction;
using InspectorToolkit;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Void = InspectorToolkit.Void;

namespace Bowser.Menus {
    public abstract class PlayerListPlayerEntryData : MonoBehaviour
    {
        protected PlayerManager.NetworkedPlayer player;
        protected IPlayerListEntryDelegate playerListEntryDelegate;

        /// <summary>
        /// Must run before any button method; until then the delegate is null and pressing a button
        /// throws.
        /// </summary>
        public virtual void Setup(PlayerManager.NetworkedPlayer player, IPlayerListEntryDelegate playerListEntryDelegate) {
            this.player = player;
            this.playerListEntryDelegate = playerListEntryDelegate;
        }

        public abstract void OnMuteStateUpdated(bool isMuted);
        public abstract void OnBlockedStateUpdated(bool isBlocked);

        /// <summary>
        /// Does nothing unless a subclass overrides it.
        /// </summary>
        public virtual void UpdatePlayerSecondaryInformation(string text) { }
        
        #region Buttons

        [ButtonMethod(PlayModeVisibility.Show)]
        public void OnMutePressed() {
            this.playerListEntryDelegate.OnMutePressed(this.player);
        }

        [ButtonMethod(PlayModeVisibility.Show)]
        public void OnReportPressed() {
            this.playerListEntryDelegate.OnReportPressed(this.player);
        }

        [ButtonMethod(PlayModeVisibility.Show)]
        public void OnBlockPressed() {
            this.playerListEntryDelegate.OnBlockPressed(this.player);
        }
        #endregion
    }
}
