/*
 * Enums for the smooth movement options the locomotion settings store, plus a map from turn speed
 * to snap angle.
 */
using System;

namespace Bowser.Legacy
{
    public static class SmoothMovementData
    {
        public enum SpeedSetting
        {
            Slow,
            Medium,
            Fast
        }

        public enum MoveType
        {
            CameraOriented,
            HandOriented
        }

        public enum FixedInputControllerMode
        {
            MoveTurn,
            TurnMove
        }

        public enum TurnType
        {
            Snap,
            Smooth
        }

        public enum TurnSpeedSetting
        {
            Slow,
            Medium,
            Fast
        }

        /// <returns>The snap turn angle in degrees for that speed.</returns>
        public static int GetTurnAngle(TurnSpeedSetting turnSpeed)
        {
            // Slow, Medium and Fast give 30, 45 and 60; a value cast from an int outside the enum
            // reaches default and throws NotSupportedException.
            switch (turnSpeed)
            {
                case TurnSpeedSetting.Slow:
                    return 30;
                case TurnSpeedSetting.Medium:
                    return 45;
                case TurnSpeedSetting.Fast:
                    return 60;
                default:
                    throw new NotSupportedException();
            }
        }
    }
}
