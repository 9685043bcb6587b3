/*
 * Records blocked players by actor number in a set and answers the block check for IBlockPlayer.
 * Blocking twice, or unblocking a player never blocked, leaves the set unchanged.
 */
using System.Collections.Generic;

namespace PlayerManager
{
    public class BlockManager : IBlockPlayer
    {
        private readonly HashSet<int> blockedActorNumbers = new HashSet<int>();

        public void BlockPlayer(int actorNumber)
        {
            blockedActorNumbers.Add(actorNumber);
        }

        public void UnblockPlayer(int actorNumber)
        {
            blockedActorNumbers.Remove(actorNumber);
        }

        public bool HasLocalPlayerBlockedPlayer(NetworkedPlayer player)
        {
            return blockedActorNumbers.Contains(player.actorNumber);
        }
    }
}
