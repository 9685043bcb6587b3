/*
 * Holds one player in the room as actor number, name and whether it is this client's player, each
 * set once and readonly.
 */
namespace PlayerManager
{
    public class NetworkedPlayer
    {
        public readonly int actorNumber;
        public readonly string playerName;
        public readonly bool isLocalPlayer;

        public NetworkedPlayer(int actorNumber, string playerName, bool isLocalPlayer)
        {
            this.actorNumber = actorNumber;
            this.playerName = playerName;
            this.isLocalPlayer = isLocalPlayer;
        }
    }
}
