/*
 * Keeps muted actor numbers in a set and raises onMuteStateChanged only for the local player,
 * whose actor number is fixed at construction.
 */
using System;
using System.Collections.Generic;

namespace PlayerManager
{
    /// <summary>Keeps who is muted.</summary>
    public class MuteManager : IMuteManager
    {
        public event Action<bool> onMuteStateChanged;

        private readonly int localPlayerActorNumber;
        private readonly HashSet<int> mutedActorNumbers = new HashSet<int>();

        public MuteManager(int localPlayerActorNumber)
        {
            this.localPlayerActorNumber = localPlayerActorNumber;
        }

        public bool IsPlayerMuted(int actorNumber)
        {
            return mutedActorNumbers.Contains(actorNumber);
        }

        /// <param name="notify">Raise onMuteStateChanged when this is the local player's state.</param>
        public void SetPlayerMuted(int actorNumber, bool isMuted, string reason, bool notify)
        {
            if (isMuted)
            {
                mutedActorNumbers.Add(actorNumber);
            }
            else
            {
                mutedActorNumbers.Remove(actorNumber);
            }

            // This fires even when the state did not change: muting a local player who is already
            // muted, with notify set, still raises true. Changes to other players never raise it.
            if (notify && actorNumber == localPlayerActorNumber)
            {
                onMuteStateChanged?.Invoke(isMuted);
            }
        }
    }
}
