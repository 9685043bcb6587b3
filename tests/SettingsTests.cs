/*
 * Covers the Settings tab. The constructor opens it by clicking the second tab and only then
 * starts a Logs, so each test sees only the changes it makes. Every setting entry is a value label
 * between previous and next buttons; it steps through a fixed list of values, wraps at both ends
 * and tracks each change as the setting's name and new value. Locomotion entries show localized
 * texts and show or hide dependent entries as the movement and turn types change. A theory runs
 * engine frames to check how the settings buttons scale for both animation types.
 */
using System.Linq;
using Bowser.Example;
using Bowser.Menus;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

namespace Bowser.Tests
{
    public class SettingsTests : OpenMenuTests
    {
        private readonly Logs logs;

        public SettingsTests()
        {
            Scene.Click(menu.menuContainerViewData.tabContainer.GetChild(1).GetComponent<Button>());
            // Logs starts after the tab click, so the HandMenuTabChanged message from that click
            // is not captured.
            logs = new Logs();
        }

        private static string Value(SettingEntryData entry) => entry.valueLabel.GetComponent<TextMeshProUGUI>().text;
        private static string Title(SettingEntryData entry) => entry.titleLabel.GetComponent<TextMeshProUGUI>().text;
        /// <summary>
        /// Within an entry, button 0 steps back and button 1 steps forward.
        /// </summary>
        private static Button Previous(SettingEntryData entry) => entry.GetComponentsInChildren<Button>(true)[0];
        private static Button Next(SettingEntryData entry) => entry.GetComponentsInChildren<Button>(true)[1];

        private LocomotionSettingsMenuViewData ShowLocomotion()
        {
            // Show with a category id switches the open settings tab to that category.
            scene.app.MenuContainer.Show("settings", "locomotion");
            return View<LocomotionSettingsMenuViewData>();
        }

        [Fact]
        public void AudioSettingsStepThroughTheirValuesAndTrackEachChange()
        {
            var audio = View<AudioSettingsMenuViewData>();
            // Volumes start at 50% and move in steps of 10%. They are tracked as fractions, so 60%
            // is logged as 0.6.
            Assert.Equal("50%", Value(audio.musicVolume));

            Scene.Click(Next(audio.musicVolume));
            Assert.Equal("60%", Value(audio.musicVolume));
            // Each volume entry keeps its own value: raising music leaves sfx at 50%.
            Assert.Equal("50%", Value(audio.sfxVolume));
            Scene.Click(Previous(audio.voiceVolume));
            Assert.Equal("40%", Value(audio.voiceVolume));
            // Push-to-talk is a toggle, shown as ON and tracked as True.
            Scene.Click(Next(audio.pushToTalk));
            Assert.Equal("ON", Value(audio.pushToTalk));
            Assert.Equal(new[]
            {
                "Log: HandMenuSettingsChanged settings MusicVolume 0.6",
                "Log: HandMenuSettingsChanged settings VoiceVolume 0.4",
                "Log: HandMenuSettingsChanged settings PushToTalk True",
            }, logs.messages);
        }

        [Fact]
        public void SettingValuesWrapAtEitherEnd()
        {
            var audio = View<AudioSettingsMenuViewData>();
            // Five steps of 10% take 50% to 100%; one more wraps to 0%, and a step back wraps to
            // 100% again.
            for (int i = 0; i < 5; i++)
            {
                Scene.Click(Next(audio.sfxVolume));
            }
            Assert.Equal("100%", Value(audio.sfxVolume));
            Scene.Click(Next(audio.sfxVolume));
            Assert.Equal("0%", Value(audio.sfxVolume));
            Scene.Click(Previous(audio.sfxVolume));
            Assert.Equal("100%", Value(audio.sfxVolume));
        }

        [Fact]
        public void LocomotionSettingsShowLocalizedValuesAndTheSmoothMovementSettingsOnlyForSmoothMovement()
        {
            var locomotion = ShowLocomotion();
            // Locomotion starts at Standing and Teleport, and the turn and direction entries stay
            // hidden while movement is Teleport.
            Assert.Equal("Standing", Value(locomotion.seatStyleSetting));
            Assert.Equal("Teleport", Value(locomotion.movementSetting));
            Assert.False(locomotion.turnSnapSetting.gameObject.activeSelf);
            Assert.False(locomotion.directionSetting.gameObject.activeSelf);

            Scene.Click(Next(locomotion.seatStyleSetting));
            Scene.Click(Next(locomotion.movementSetting));
            Assert.Equal("Sitting", Value(locomotion.seatStyleSetting));
            Assert.Equal("Smooth", Value(locomotion.movementSetting));
            // Switching movement to Smooth shows the smooth-movement entries.
            Assert.True(locomotion.movementSpeedSetting.gameObject.activeSelf);
            Assert.True(locomotion.controlsSetting.gameObject.activeSelf);

            // One step back on speed gives Slow, one step forward on controls gives its second
            // option, and one step forward on direction gives Follow Controller, which is tracked
            // as HandOriented rather than by its label.
            Scene.Click(Previous(locomotion.movementSpeedSetting));
            Scene.Click(Next(locomotion.controlsSetting));
            Scene.Click(Next(locomotion.directionSetting));
            Assert.Equal("Slow", Value(locomotion.movementSpeedSetting));
            Assert.Equal("Turn Left, Move Right", Value(locomotion.controlsSetting));
            Assert.Equal("Follow Controller", Value(locomotion.directionSetting));
            Assert.Contains("Log: HandMenuSettingsChanged settings SmoothMovementDirection HandOriented", logs.messages);
        }

        [Fact]
        public void TurnSnapShowsTurnAnglesInDegreesAndSmoothTurningShowsSpeeds()
        {
            var locomotion = ShowLocomotion();
            // Smooth movement starts with snap turning; the turn speed entry is then titled Turn
            // Angle and shows degrees, starting at 45.
            Scene.Click(Next(locomotion.movementSetting));
            Assert.Equal("Snap", Value(locomotion.turnSnapSetting));
            Assert.Equal("Turn Angle", Title(locomotion.turnSpeedSetting));
            Assert.Equal("45", Value(locomotion.turnSpeedSetting));

            // Switching to smooth turning retitles the same entry Turn Speed and shows speeds,
            // starting at Medium.
            Scene.Click(Next(locomotion.turnSnapSetting));
            Assert.Equal("Smooth", Value(locomotion.turnSnapSetting));
            Assert.Equal("Turn Speed", Title(locomotion.turnSpeedSetting));
            Assert.Equal("Medium", Value(locomotion.turnSpeedSetting));

            Scene.Click(Next(locomotion.turnSpeedSetting));
            Assert.Equal("Fast", Value(locomotion.turnSpeedSetting));
            // The one step from Medium to Fast also shows up as one step on the angle, 45 to 60,
            // after switching back to snap.
            Scene.Click(Previous(locomotion.turnSnapSetting));
            Assert.Equal("60", Value(locomotion.turnSpeedSetting));
            Assert.Contains("Log: HandMenuSettingsChanged settings SmoothMovementTurnType Snap", logs.messages);
            Assert.Contains("Log: HandMenuSettingsChanged settings SmoothMovementTurnSpeed Fast", logs.messages);
        }

        [Theory]
        [InlineData(AnimatedScaleSelectableData.AnimationType.MoveTowards)]
        [InlineData(AnimatedScaleSelectableData.AnimationType.Spring)]
        public void SettingsButtonsGrowWhenHoveredAndShrinkWhenPressed(AnimatedScaleSelectableData.AnimationType animationType)
        {
            // The next button of the music volume entry carries the scale animation.
            var button = Next(View<AudioSettingsMenuViewData>().musicVolume).GetComponent<AnimatedScaleSelectableData>();
            button.animationType = animationType;

            Scene.Send(button, ExecuteEvents.pointerEnterHandler);
            // On hover the scale must settle at highlightScale, to three decimal places, within
            // the 200 frames.
            float largestScale = RunFrames(button);
            Assert.Equal(button.highlightScale, button.rectTransform.localScale.x, 3);
            // Only a spring passes its target before it settles
            Assert.Equal(animationType == AnimatedScaleSelectableData.AnimationType.Spring, largestScale > button.highlightScale + 0.001f);

            // Pressing must settle at pressedScale.
            Scene.Send(button, ExecuteEvents.pointerDownHandler);
            RunFrames(button);
            Assert.Equal(button.pressedScale, button.rectTransform.localScale.x, 3);

            // Releasing and then leaving must bring the scale back to 1.
            Scene.Send(button, ExecuteEvents.pointerUpHandler);
            Scene.Send(button, ExecuteEvents.pointerExitHandler);
            RunFrames(button);
            Assert.Equal(1, button.rectTransform.localScale.x, 3);
        }

        /// <summary>
        /// Steps the engine 200 frames and returns the largest x scale seen, which is how an
        /// overshoot past the target is detected.
        /// </summary>
        private static float RunFrames(AnimatedScaleSelectableData button)
        {
            float largestScale = 0;
            for (int i = 0; i < 200; i++)
            {
                EngineLoop.RunFrame();
                largestScale = System.Math.Max(largestScale, button.rectTransform.localScale.x);
            }
            return largestScale;
        }
    }
}
