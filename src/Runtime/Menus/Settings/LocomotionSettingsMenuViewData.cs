/*
 * Inspector data for the locomotion tab: one SettingEntryData row per setting, plus the
 * localization keys that LocomotionSettingsMenuViewController maps onto each setting's enum
 * values. The key strings are serialized defaults, so values set on a scene or prefab instance
 * take precedence over these initializers.
 */
using UnityEngine;
using UnityEngine.EventSystems;

namespace Bowser.Menus {
	public class LocomotionSettingsMenuViewData : MenuViewData
	{
		[Header("Seat Style")]
		public SettingEntryData seatStyleSetting;
        /// <summary>
        /// Passed to the value label's ShowString as localization keys, not shown as literal text.
        /// </summary>
        public string seatStyleStandingKey = "Bowser/HandMenu/Settings/CurrentHeightStanding";
        public string seatStyleSittingKey = "Bowser/HandMenu/Settings/CurrentHeightSitting";

        [Header("Movement Type")] 
        public SettingEntryData movementSetting;
        public string movementTypeTeleportKey = "Bowser/HandMenu/Settings/CurrentMovementTypeTeleport";
        public string movementTypeSmoothMovementKey = "Bowser/HandMenu/Settings/CurrentMovementTypeSmoothMovement";

        [Header("Movement Speed")] 
        public SettingEntryData movementSpeedSetting;
        public string movementSpeedSlowKey = "Bowser/HandMenu/Settings/SmoothMovementSpeed/Slow";
        public string movementSpeedMediumKey = "Bowser/HandMenu/Settings/SmoothMovementSpeed/Medium";
        public string movementSpeedFastKey = "Bowser/HandMenu/Settings/SmoothMovementSpeed/Fast";
        public string movementSpeedVeryFastKey = "Bowser/HandMenu/Settings/SmoothMovementSpeed/VeryFast";
        
        [Header("Turn Snap")] 
        public SettingEntryData turnSnapSetting;
        /// <summary>
        /// Used as the turn speed row's title when turning is Smooth; turnSpeedTitleKey below is
        /// used when turning is Snap.
        /// </summary>
        public string turnSnapTitleKey = "Bowser/HandMenu/Settings/TurnSpeed/Title";
        public string turnSnapOnKey = "Bowser/HandMenu/Settings/TurnSnap/On";
        public string turnSnapOffKey = "Bowser/HandMenu/Settings/TurnSnap/Off";
        
        [Header("Turn Speed")] 
        public SettingEntryData turnSpeedSetting;
        public string turnSpeedTitleKey = "Bowser/HandMenu/Settings/TurnAngle/Title";
        /// <summary>
        /// These three keys appear only while turning is Smooth; in Snap mode the turn speed values
        /// show numeric angles instead.
        /// </summary>
        public string turnSpeedSlowKey = "Bowser/HandMenu/Settings/TurnSpeed/Slow";
        public string turnSpeedMediumKey = "Bowser/HandMenu/Settings/TurnSpeed/Medium";
        public string turnSpeedFastKey = "Bowser/HandMenu/Settings/TurnSpeed/Fast";

        [Header("Controls")] 
        public SettingEntryData controlsSetting;
        /// <summary>
        /// MoveTurn and TurnMove map to these two keys, in that order.
        /// </summary>
        public string controlsMoveTurnKey = "Bowser/HandMenu/Settings/ControllerMoveTurn";
        public string controlsTurnMoveKey = "Bowser/HandMenu/Settings/ControllerTurnMove";
        
        [Header("Direction")] 
        public SettingEntryData directionSetting;
        public string directionFollowCameraKey = "Bowser/HandMenu/Settings/MovementFollowCamera";
        public string directionFollowControllerKey = "Bowser/HandMenu/Settings/MovementFollowController";
        
        /// <summary>
        /// The triggers are passed to SetUpButtonEffects on the button handler when the controller
        /// is constructed.
        /// </summary>
        [Header("Other")]
        // Buttons
        public EventTrigger[] buttonTriggers;

    }
}
