/*
 * Exposes the room code read-only, and NetworkedRoomData sets it once in its constructor.
 */
namespace PlayerManager
{
    public interface INetworkedRoomData
    {
        string RoomCode { get; }
    }

    public class NetworkedRoomData : INetworkedRoomData
    {
        public string RoomCode { get; }

        public NetworkedRoomData(string roomCode)
        {
            RoomCode = roomCode;
        }
    }
}
