/*
 * Holds the movement type enum that the locomotion settings store.
 */
namespace Bowser.Legacy
{
    public static class MovementManager
    {
        public enum MovementType
        {
            Teleport,
            Smooth
        }
    }
}
