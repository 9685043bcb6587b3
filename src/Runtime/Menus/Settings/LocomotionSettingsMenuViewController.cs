/*
 * Wires the locomotion settings tab. Each of seven settings is wrapped in a SettingValues that
 * maps its enum values to label keys from the view data, then bound to its row so the row shows
 * the current value and reports changes to hand menu tracking. Two rows drive others: the movement
 * type shows or hides the five smooth-movement rows, and the turn type rewrites the turn speed
 * row's title and value labels. The constructor's order matters because binding a row can run its
 * pre-change action, which reads fields set earlier.
 */
using System;
using Bowser.Legacy;
using Bowser.Settings;

namespace Bowser.Menus {
    public class LocomotionSettingsMenuViewController : MenuViewController<LocomotionSettingsMenuViewData> {
        #region Private Variables
        /// <summary>
        /// Kept alongside the base ViewData; RefreshTurnSpeed reads its title and speed keys from
        /// this field.
        /// </summary>
        private readonly LocomotionSettingsMenuViewData viewData;
        #endregion
        #region Functions
        public LocomotionSettingsMenuViewController(LocomotionSettingsMenuViewData viewData, Setting<SitStandingMode> isStanding, 
            Setting<MovementManager.MovementType> movementType, Setting<SmoothMovementData.SpeedSetting> smoothMovementSpeed, 
            Setting<SmoothMovementData.MoveType> smoothMovementDirectionType, Setting<SmoothMovementData.FixedInputControllerMode> smoothMovementHandedness, 
            Setting<SmoothMovementData.TurnType> smoothMovementTurnType, Setting<SmoothMovementData.TurnSpeedSetting> smoothMovementTurnSpeed,
            BowserButtonUIHandler buttonUIHandler, IHandMenuTracking tracking) : base(viewData, tracking) {
            this.viewData = viewData;
            // Assigned before any row is bound, because RefreshTurnSpeed, which can run while
            // turnSnapSetting is being set up, calls SetValue on it.
            this.smoothMovementTurnSpeed = smoothMovementTurnSpeed;
            this.sitStandingModeValues = new SettingValues<SitStandingMode>(isStanding, new() {
                { SitStandingMode.Standing, viewData.seatStyleStandingKey },
                { SitStandingMode.Sitting, viewData.seatStyleSittingKey },
            });
            this.movementTypeValues = new SettingValues<MovementManager.MovementType>(movementType, new() {
                { MovementManager.MovementType.Teleport, viewData.movementTypeTeleportKey },
                { MovementManager.MovementType.Smooth, viewData.movementTypeSmoothMovementKey },
            });
            this.smoothMovementSpeedValues = new SettingValues<SmoothMovementData.SpeedSetting>(smoothMovementSpeed, new() {
                { SmoothMovementData.SpeedSetting.Slow, viewData.movementSpeedSlowKey },
                { SmoothMovementData.SpeedSetting.Medium, viewData.movementSpeedMediumKey },
                { SmoothMovementData.SpeedSetting.Fast, viewData.movementSpeedFastKey },
            });
            this.turnSnapValues = 
                new SettingValues<SmoothMovementData.TurnType>(smoothMovementTurnType, new() {
                    { SmoothMovementData.TurnType.Snap, viewData.turnSnapOnKey },
                    { SmoothMovementData.TurnType.Smooth, viewData.turnSnapOffKey },
                });
            // RefreshTurnSpeed replaces these empty string ids with either turn angles or turn
            // speed keys, depending on the turn type.
            this.smoothMovementTurnSpeedValues = new SettingValues<SmoothMovementData.TurnSpeedSetting>(smoothMovementTurnSpeed, 
                new() { 
                    { SmoothMovementData.TurnSpeedSetting.Slow, "" },
                    { SmoothMovementData.TurnSpeedSetting.Medium, "" },
                    { SmoothMovementData.TurnSpeedSetting.Fast, "" },
                });
            this.fixedInputControllerModes = new SettingValues<SmoothMovementData.FixedInputControllerMode>(smoothMovementHandedness,
                new() {
                    { SmoothMovementData.FixedInputControllerMode.MoveTurn, viewData.controlsMoveTurnKey },
                    { SmoothMovementData.FixedInputControllerMode.TurnMove, viewData.controlsTurnMoveKey }
                });
            this.directionTypes = new SettingValues<SmoothMovementData.MoveType>(smoothMovementDirectionType, new() {
                { SmoothMovementData.MoveType.CameraOriented, viewData.directionFollowCameraKey },
                { SmoothMovementData.MoveType.HandOriented, viewData.directionFollowControllerKey }
            });
            // Every row gets the shared change reporter; the movement and turn snap rows also get
            // a pre-change action that runs before their own label is redrawn.
            viewData.seatStyleSetting.SetupWithValues(sitStandingModeValues, OnSettingChanged);
            viewData.movementSetting.SetupWithValues(movementTypeValues, OnSettingChanged, OnMovementTypeChanged);
            viewData.movementSpeedSetting.SetupWithValues(smoothMovementSpeedValues, OnSettingChanged);
            // If AddCallbackAndCallNow runs the callback at once, RefreshTurnSpeed replaces the
            // turn speed strings here, before turnSpeedSetting is bound on the next line and first
            // reads them.
            viewData.turnSnapSetting.SetupWithValues(turnSnapValues, OnSettingChanged, RefreshTurnSpeed);
            viewData.turnSpeedSetting.SetupWithValues(smoothMovementTurnSpeedValues, OnSettingChanged);
            viewData.controlsSetting.SetupWithValues(fixedInputControllerModes, OnSettingChanged);
            viewData.directionSetting.SetupWithValues(directionTypes, OnSettingChanged);
            buttonUIHandler.SetUpButtonEffects(viewData.buttonTriggers);
        }
        #endregion

        #region Events

        /// <summary>
        /// Switches the turn speed row between two modes. For Snap, values show as raw angle text
        /// and the title uses turnSpeedTitleKey. For Smooth, values are localized speed keys and
        /// the title uses turnSnapTitleKey. Example: Snap with Medium shows GetTurnAngle(Medium) as
        /// plain text.
        /// </summary>
        private void RefreshTurnSpeed(SmoothMovementData.TurnType turnType) {
            bool setRawTextValue = turnType == SmoothMovementData.TurnType.Snap;
            // Set before the strings are replaced, because the label callback in SettingEntryData
            // chooses ShowRawText or ShowString from this flag.
            smoothMovementTurnSpeedValues.setRawText = setRawTextValue;
            ViewData.turnSpeedSetting.titleLabel.ShowString(setRawTextValue ? viewData.turnSpeedTitleKey : viewData.turnSnapTitleKey);
            smoothMovementTurnSpeedValues.ReplaceStringId(SmoothMovementData.TurnSpeedSetting.Slow, GetTurnSpeedString(SmoothMovementData.TurnSpeedSetting.Slow, setRawTextValue));
            smoothMovementTurnSpeedValues.ReplaceStringId(SmoothMovementData.TurnSpeedSetting.Medium, GetTurnSpeedString(SmoothMovementData.TurnSpeedSetting.Medium, setRawTextValue));
            smoothMovementTurnSpeedValues.ReplaceStringId(SmoothMovementData.TurnSpeedSetting.Fast, GetTurnSpeedString(SmoothMovementData.TurnSpeedSetting.Fast, setRawTextValue));
            // Re-applies the current turn speed value; the label callback registered in
            // SettingEntryData is what reads the new strings and flag.
            smoothMovementTurnSpeed.SetValue(smoothMovementTurnSpeed.value);
        }
        
        /// <summary>
        /// Shows the movement speed, turn snap, turn speed, controls and direction rows only when
        /// the type is Smooth; Teleport hides all five.
        /// </summary>
        private void OnMovementTypeChanged(MovementManager.MovementType movementType) {
            bool disableSmoothMovementSettings = movementType == MovementManager.MovementType.Smooth;
            ViewData.movementSpeedSetting.gameObject.SetActive(disableSmoothMovementSettings);
            ViewData.turnSnapSetting.gameObject.SetActive(disableSmoothMovementSettings);
            ViewData.turnSpeedSetting.gameObject.SetActive(disableSmoothMovementSettings);
            ViewData.controlsSetting.gameObject.SetActive(disableSmoothMovementSettings);
            ViewData.directionSetting.gameObject.SetActive(disableSmoothMovementSettings);
        }

        /// <summary>
        /// In Snap mode this returns the numeric angle as text; otherwise it returns the speed's
        /// localization key. Any value other than Slow, Medium or Fast throws
        /// NotSupportedException.
        /// </summary>
        private string GetTurnSpeedString(SmoothMovementData.TurnSpeedSetting turnSpeed, bool isTurnSnapEnabled) {
            if (isTurnSnapEnabled) {
                return SmoothMovementData.GetTurnAngle(turnSpeed).ToString();
            }
            switch (turnSpeed) {
                case SmoothMovementData.TurnSpeedSetting.Fast:
                    return viewData.turnSpeedFastKey;
                case SmoothMovementData.TurnSpeedSetting.Medium:
                    return viewData.turnSpeedMediumKey;
                case SmoothMovementData.TurnSpeedSetting.Slow:
                    return viewData.turnSpeedSlowKey;
                default:
                    throw new NotSupportedException();
            }
        }
        #endregion

        #region Value Events

        /// <summary>
        /// Reports the tab id, the setting's key and the value formatted by interpolation, so an
        /// enum value arrives as its member name.
        /// </summary>
        private void OnSettingChanged<T>(string settingString, T newValue) {
            tracking.HandMenuSettingsChanged(ViewData.tabId, settingString, $"{newValue}");
        }
        #endregion

        #region Private Variables

        private readonly SettingValues<SitStandingMode> sitStandingModeValues;
        private readonly SettingValues<MovementManager.MovementType> movementTypeValues;
        private readonly SettingValues<SmoothMovementData.SpeedSetting> smoothMovementSpeedValues;
        private readonly SettingValues<SmoothMovementData.TurnSpeedSetting> smoothMovementTurnSpeedValues;
        private readonly SettingValues<SmoothMovementData.FixedInputControllerMode> fixedInputControllerModes;
        private readonly SettingValues<SmoothMovementData.TurnType> turnSnapValues;
        private readonly SettingValues<SmoothMovementData.MoveType> directionTypes;
        
        /// <summary>
        /// Held so RefreshTurnSpeed can re-apply the current turn speed after changing its labels.
        /// </summary>
        private readonly Setting<SmoothMovementData.TurnSpeedSetting> smoothMovementTurnSpeed;

        #endregion
    }
}
