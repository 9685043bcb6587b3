/*
 * Lets callers ask only whether the local player blocked someone.
 */
namespace PlayerManager
{
    public interface IBlockPlayer
    {
        bool HasLocalPlayerBlockedPlayer(NetworkedPlayer player);
    }
}
