/*
 * xUnit tests that check the wrist menu by driving a Scene fixture frame by frame. Each test
 * changes wrist, head, grab or blocker state, calls EngineLoop.RunFrame, and then asserts on the
 * open button, the menu or the handler. Click effects are asserted straight away, while
 * pose-driven changes are asserted only after a frame has run. The tests cover open-button
 * visibility, menu opening and grab blocking, cleanup on stop, rotate modes, and the close and
 * leave buttons.
 */
using System.Collections.Generic;
using Bowser.Core;
using Bowser.Example;
using Bowser.Menus;
using UnityEngine;
using Xunit;

namespace Bowser.Tests
{
    public class WristMenuTests
    {
        /// <summary>
        /// xUnit makes a new class instance for each test, so every test starts with its own Scene
        /// and no state carries over.
        /// </summary>
        private readonly Scene scene = new Scene();
        private WristMenuInteractionHandler Handler => scene.app.WristMenuInteractionHandler;

        [Fact]
        public void PalmUpInViewShowsThatWristsOpenButtonAndTurningDownOrLookingAwayHidesIt()
        {
            // Each visibility event is recorded as (handedness, visible), so the final assertion
            // can check both the order of events and their count.
            var changes = new List<(Handedness, bool)>();
            Handler.OnWristMenuTriggerVisibilityChanged += (trigger, visible) => changes.Add((trigger.handedness, visible));

            Scene.PoseWrist(scene.leftWrist, true);
            EngineLoop.RunFrame();
            Assert.True(scene.Trigger(scene.leftWrist).gameObject.activeSelf);
            Assert.False(scene.Trigger(scene.rightWrist).gameObject.activeSelf);

            // A 57 degree roll keeps a shown button visible and 70 hides it, but going back to 57
            // does not show it again. Once hidden, the button needs a stricter pose to reappear
            // than it needed to stay visible.
            scene.leftWrist.localRotation = Quaternion.Euler(0, 0, 57);
            EngineLoop.RunFrame();
            Assert.True(scene.Trigger(scene.leftWrist).gameObject.activeSelf);
            scene.leftWrist.localRotation = Quaternion.Euler(0, 0, 70);
            EngineLoop.RunFrame();
            Assert.False(scene.Trigger(scene.leftWrist).gameObject.activeSelf);
            scene.leftWrist.localRotation = Quaternion.Euler(0, 0, 57);
            EngineLoop.RunFrame();
            Assert.False(scene.Trigger(scene.leftWrist).gameObject.activeSelf);

            // Posing palm up again brings the button back (third event); turning the head 90
            // degrees away then hides it (fourth event).
            Scene.PoseWrist(scene.leftWrist, true);
            EngineLoop.RunFrame();
            scene.head.localRotation = Quaternion.Euler(0, 90, 0);
            EngineLoop.RunFrame();
            Assert.False(scene.Trigger(scene.leftWrist).gameObject.activeSelf);
            // Exactly four events are expected, all for the left wrist, so the right wrist never
            // fires and no repeated event is raised.
            Assert.Equal(new[] { (Handedness.Left, true), (Handedness.Left, false), (Handedness.Left, true), (Handedness.Left, false) }, changes);
        }

        [Fact]
        public void OpenButtonStaysHiddenWhileTheHandHoldsOrGripsOrAMenuBlockerIsAdded()
        {
            Scene.PoseWrist(scene.leftWrist, true);
            var blocker = new object();
            // Holding an object in the left hand is enough to keep that wrist's button hidden.
            scene.app.LocalPlayer.TryGrab(Handedness.Left, new GameObject("Cup"));
            EngineLoop.RunFrame();
            Assert.False(scene.Trigger(scene.leftWrist).gameObject.activeSelf);

            scene.app.LocalPlayer.Release(Handedness.Left);
            // Grab input alone, with nothing held, also keeps the button hidden.
            scene.app.LocalPlayer.SetGrabInputActive(Handedness.Left, true);
            EngineLoop.RunFrame();
            Assert.False(scene.Trigger(scene.leftWrist).gameObject.activeSelf);

            scene.app.LocalPlayer.SetGrabInputActive(Handedness.Left, false);
            // Any object instance can serve as a blocker; it is matched again on removal.
            scene.app.WristMenuBlockerHandler.AddBlocker(blocker);
            EngineLoop.RunFrame();
            Assert.False(scene.Trigger(scene.leftWrist).gameObject.activeSelf);

            scene.app.WristMenuBlockerHandler.RemoveBlocker(blocker);
            EngineLoop.RunFrame();
            // The button returns only here, which shows that none of the three earlier conditions
            // outlived its own removal.
            Assert.True(scene.Trigger(scene.leftWrist).gameObject.activeSelf);
        }

        [Fact]
        public void ClickingTheOpenButtonOpensTheMenuOnThatWristAndBlocksThatHandGrabbing()
        {
            using var logs = new Logs();
            WristMenuUIViewData menu = scene.OpenMenu(scene.leftWrist);

            Assert.Same(scene.leftWrist, menu.transform.parent);
            Assert.True(menu.gameObject.activeSelf);
            Assert.True(menu.GetComponentsInChildren<PlayerListMenuViewData>(true)[0].gameObject.activeSelf);
            Assert.Contains("Log: OnShowWristMenu", logs.messages);
            Assert.True(Handler.IsWristMenuVisible);
            Assert.True(Handler.IsHandAttachmentVisible(Handedness.Left));
            Assert.False(Handler.IsHandAttachmentVisible(Handedness.Right));
            // Opening the menu blocks grabbing for that hand only: the left TryGrab fails while
            // the right one succeeds.
            Assert.False(scene.app.LocalPlayer.TryGrab(Handedness.Left, new GameObject("Cup")));
            Assert.True(scene.app.LocalPlayer.TryGrab(Handedness.Right, new GameObject("Cup")));

            // Turning the palm down closes the menu and lifts the left hand's grab block.
            Scene.PoseWrist(scene.leftWrist, false);
            EngineLoop.RunFrame();
            Assert.False(menu.gameObject.activeSelf);
            Assert.False(Handler.IsWristMenuVisible);
            Assert.True(scene.app.LocalPlayer.TryGrab(Handedness.Left, new GameObject("Cup")));
        }

        [Fact]
        public void StopRemovesTheGrabbingBlockers()
        {
            scene.OpenMenu(scene.leftWrist);

            // Destroying the app object stops it. The left hand can grab again afterwards, so
            // stopping must remove the blocker that opening the menu added.
            Object.Destroy(scene.app.gameObject);

            Assert.True(scene.app.LocalPlayer.TryGrab(Handedness.Left, new GameObject("Cup")));
        }

        [Fact]
        public void MenuTurnsToTheHeadInEachRotateMode()
        {
            WristMenuUIViewData menu = scene.OpenMenu(scene.leftWrist);
            // Roll adjustment is off, so only the rotate mode shapes the forward vector being
            // tested.
            menu.rollAdjustment = false;
            // toMenu is taken before the head turns, and the FaceCamera check compares against it.
            Vector3 toMenu = (scene.leftWrist.position - scene.head.position).normalized;
            scene.head.localRotation = Quaternion.Euler(10, 20, 0);

            menu.rotateMode = WristMenuViewData.RotateMode.FaceCamera;
            EngineLoop.RunFrame();
            AssertClose(toMenu, menu.rotateMenuTransform.forward);

            menu.rotateMode = WristMenuViewData.RotateMode.MatchLookDirection;
            EngineLoop.RunFrame();
            AssertClose(scene.head.forward, menu.rotateMenuTransform.forward);

            menu.rotateMode = WristMenuViewData.RotateMode.Blend;
            menu.rotateModeBlend = 0.5f;
            EngineLoop.RunFrame();
            Vector3 forward = menu.rotateMenuTransform.forward;
            // At a blend of 0.5, forward is equally aligned with toMenu and with the head's
            // forward, to 4 decimal places.
            Assert.Equal(Vector3.Dot(toMenu, forward), Vector3.Dot(scene.head.forward, forward), 4);
            // This check rules out forward simply matching toMenu, so the result truly lies
            // between the two directions.
            Assert.True(Vector3.Dot(toMenu, forward) < 0.999f);
        }

        [Fact]
        public void TiltAndRollFollowTheWrist()
        {
            WristMenuUIViewData menu = scene.OpenMenu(scene.leftWrist);
            menu.rotateMode = WristMenuViewData.RotateMode.FaceCamera;
            menu.rollAdjustment = false;
            Vector3 toMenu = (scene.leftWrist.position - scene.head.position).normalized;

            menu.tiltAngleOffset = 30;
            EngineLoop.RunFrame();
            // A 30 degree tilt offset puts forward 30 degrees off toMenu, so their dot product is
            // cos(pi/6), about 0.866.
            Assert.Equal(System.Math.Cos(System.Math.PI / 6), Vector3.Dot(toMenu, menu.rotateMenuTransform.forward), 3);

            menu.tiltAngleOffset = 0;
            menu.tiltAdjustment = true;
            menu.tiltAdjustmentScalar = 1;
            EngineLoop.RunFrame();
            // Tilt adjustment with a scalar of 1 flattens forward to the horizontal, giving y = 0.
            Assert.Equal(0, menu.rotateMenuTransform.forward.y, 3);

            menu.tiltAdjustment = false;
            scene.leftWrist.localRotation = Quaternion.Euler(0, 0, 30);
            EngineLoop.RunFrame();
            // The up vector is captured without roll adjustment as a baseline for the 30 degree
            // wrist roll.
            Vector3 unrolledUp = menu.rotateMenuTransform.up;
            menu.rollAdjustment = true;
            EngineLoop.RunFrame();
            // With roll adjustment on, the menu's up vector must align with the wrist's up by more
            // than 0.1 of dot product above the baseline.
            Assert.True(Vector3.Dot(menu.rotateMenuTransform.up, scene.leftWrist.up) > Vector3.Dot(unrolledUp, scene.leftWrist.up) + 0.1f);
        }

        [Fact]
        public void CloseHidesTheMenuAndLeaveShowsTheLeavePopupWithoutTheLeaveButton()
        {
            WristMenuUIViewData menu = scene.OpenMenu(scene.leftWrist);
            var leavePopup = menu.GetComponentsInChildren<LeavePopupViewData>(true)[0];

            Scene.Click(menu.leaveButton);
            Assert.True(leavePopup.gameObject.activeSelf);
            Assert.False(menu.leaveButton.gameObject.activeSelf);

            // Cancel reverses what Leave did: the popup hides and the leave button returns.
            Scene.Click(leavePopup.cancelButton);
            Assert.False(leavePopup.gameObject.activeSelf);
            Assert.True(menu.leaveButton.gameObject.activeSelf);

            Scene.Click(menu.closeButton);
            Assert.False(menu.gameObject.activeSelf);
            // Close hides the menu object at once, but the handler's visibility flag is checked
            // only after a frame has run.
            EngineLoop.RunFrame();
            Assert.False(Handler.IsWristMenuVisible);
        }

        private static void AssertClose(Vector3 expected, Vector3 actual)
        {
            // A tolerance of 1e-3 on the length of the difference allows for float error from the
            // rotations.
            Assert.True((expected - actual).magnitude < 1e-3f);
        }
    }
}
