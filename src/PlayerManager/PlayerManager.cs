/*
 * Keeps the room's players keyed by actor number and raises OnPlayerListUpdated after each join or
 * leave. A join for a known actor number replaces that entry, and a leave for an unknown one still
 * raises the event.
 */
using System;
using System.Collections.Generic;

namespace PlayerManager
{
    /// <summary>The players in the room, as the network reports them joining and leaving.</summary>
    public class PlayerManager
    {
        public event Action<ICollection<NetworkedPlayer>> OnPlayerListUpdated;

        public int MaxPlayerCount { get; }
        public int LocalPlayerActorNumber { get; }
        public int PlayerCount => players.Count;

        private readonly Dictionary<int, NetworkedPlayer> players = new Dictionary<int, NetworkedPlayer>();

        public PlayerManager(int maxPlayerCount, int localPlayerActorNumber)
        {
            MaxPlayerCount = maxPlayerCount;
            LocalPlayerActorNumber = localPlayerActorNumber;
        }

        public void OnPlayerJoined(int actorNumber, string playerName)
        {
            players[actorNumber] = new NetworkedPlayer(actorNumber, playerName, actorNumber == LocalPlayerActorNumber);
            // Listeners get the dictionary's live value collection, so later joins and leaves
            // change what they hold.
            OnPlayerListUpdated?.Invoke(players.Values);
        }

        public void OnPlayerLeft(int actorNumber)
        {
            players.Remove(actorNumber);
            OnPlayerListUpdated?.Invoke(players.Values);
        }
    }
}
