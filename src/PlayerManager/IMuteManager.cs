using System;

namespace PlayerManager
{
    public interface IMuteManager
    {
        /// <summary>Raised with the local player's new mute state.</summary>
        event Action<bool> onMuteStateChanged;

        bool IsPlayerMuted(int actorNumber);

        void SetPlayerMuted(int actorNumber, bool isMuted, string reason, bool notify);
    }
}
