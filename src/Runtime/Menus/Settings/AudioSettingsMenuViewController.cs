/*
 * Wires the audio settings tab. The three volume settings and push-to-talk are each wrapped in a
 * SettingValues that maps values to display text and bound to their row in the view. Every change
 * is then reported to hand menu tracking under the tab's id. Button effects are attached to the
 * view's triggers during construction.
 */
using System.Collections.Generic;
using Bowser.Legacy;
using Bowser.Settings;

namespace Bowser.Menus {
    public class AudioSettingsMenuViewController : MenuViewController<AudioSettingsMenuViewData> {
        #region Private Variables
        private readonly SettingValues<float> musicVolumeValues;
        private readonly SettingValues<float> sfxVolumeValues;
        private readonly SettingValues<float> voiceVolumeValues;
        private readonly SettingValues<bool> pushToTalkValues;
        #endregion

        #region Functions

        public AudioSettingsMenuViewController(AudioSettingsMenuViewData viewData, Setting<float> musicVolume, Setting<float> sfxVolume, Setting<float> voiceVolume 
            , Setting<bool> pushToTalk, BowserButtonUIHandler buttonUIHandler, IHandMenuTracking tracking) : base(viewData, tracking) {
            // Eleven steps from 0 to 1 in tenths, so a volume of 0.5f shows as "50%". The same
            // dictionary instance is passed to all three volume settings.
            Dictionary<float, string> audioValues = new Dictionary<float, string>() {
                    { 0f, "0%" },
                    { 0.1f, "10%" },
                    { 0.2f, "20%" },
                    { 0.3f, "30%" },
                    { 0.4f, "40%" },
                    { 0.5f, "50%" },
                    { 0.6f, "60%" },
                    { 0.7f, "70%" },
                    { 0.8f, "80%" },
                    { 0.9f, "90%" },
                    { 1f, "100%" },
                };
            this.musicVolumeValues = new SettingValues<float>(musicVolume, audioValues, true);
            this.sfxVolumeValues = new SettingValues<float>(sfxVolume, audioValues, true);
            this.voiceVolumeValues = new SettingValues<float>(voiceVolume, audioValues, true);
            // Push-to-talk maps true and false to "ON" and "OFF" and omits the third argument that
            // the volume settings pass.
            this.pushToTalkValues = new SettingValues<bool>(pushToTalk, new Dictionary<bool, string>() {{true, "ON"}, {false, "OFF"}});
            viewData.musicVolume.SetupWithValues(musicVolumeValues, OnSettingChanged);
            viewData.sfxVolume.SetupWithValues(sfxVolumeValues, OnSettingChanged);
            viewData.voiceVolume.SetupWithValues(voiceVolumeValues, OnSettingChanged);
            viewData.pushToTalk.SetupWithValues(pushToTalkValues, OnSettingChanged);
            buttonUIHandler.SetUpButtonEffects(viewData.buttonTriggers);
        }
        
        #endregion

        #region Events

        /// <summary>
        /// The value is formatted by string interpolation, so 0.7f becomes "0.7" under an English
        /// culture and true becomes "True".
        /// </summary>
        private void OnSettingChanged<T>(string settingString, T newValue) {
            tracking.HandMenuSettingsChanged(ViewData.tabId, settingString, $"{newValue}");
        }
        #endregion
    }
}
