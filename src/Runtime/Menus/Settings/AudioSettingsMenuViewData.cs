/*
 * Inspector references for the audio tab's four setting rows, plus the button triggers that
 * AudioSettingsMenuViewController reads when it is constructed.
 */
using UnityEngine;
using UnityEngine.EventSystems;

namespace Bowser.Menus {
    public class AudioSettingsMenuViewData : MenuViewData {
        public SettingEntryData sfxVolume;
        public SettingEntryData musicVolume;
        public SettingEntryData voiceVolume;
        public SettingEntryData pushToTalk;
        public EventTrigger[] buttonTriggers;
    }
}
