/*
 * On each Tick, decides which wrist trigger to offer, and it blocks grabbing with a hand while the
 * menu is open on that wrist. Tick checks each trigger's upward tilt and whether the player looks
 * at it, using separate enable and disable thresholds so the state doesn't flicker at a boundary.
 * A trigger's open button calls OpenMenu, which attaches and shows the view and records the active
 * trigger. Tick clears that trigger when the wrist turns away, the hand becomes busy or the view
 * was hidden. Stop unregisters the blockers and clears the player, so Tick and OpenMenu must not
 * run after it.
 */
using System;
using Bowser.Core;
using Bowser.Interaction;
using UnityEngine;

namespace Bowser.Menus
{
    public class WristMenuInteractionHandler : LocalPlayer.IHandGrabbingBlocker, IWristMenuVisibilityDataSource, IHandAttachmentVisibilityDataSource
    {
        /// <summary>
        /// Raised only when a trigger's interactable state actually changes, passing the trigger
        /// and its new state.
        /// </summary>
        public event Action<WristMenuTriggerData, bool> OnWristMenuTriggerVisibilityChanged;

        /// <summary>
        /// Uses Unity's object-to-bool check, so a missing or destroyed active trigger counts as no
        /// open menu.
        /// </summary>
        public bool IsMenuActiveOnLeftWrist => activeMenuTrigger && activeMenuTrigger.handedness == Handedness.Left;
        public bool IsMenuActiveOnRightWrist => activeMenuTrigger && activeMenuTrigger.handedness == Handedness.Right;

        public bool IsWristMenuVisible => activeMenuTrigger;
        
        private LocalPlayer localPlayer;
        
        private readonly WristMenuTriggerData leftMenuTrigger;
        private readonly WristMenuTriggerData rightMenuTrigger;
        private readonly WristMenuTriggerData[] menuTriggers;
        private readonly WristMenuBlockerHandler blockerHandler;

        /// <summary>
        /// The trigger whose wrist currently holds the open menu, or null while no menu is open;
        /// OpenMenu sets it and UpdateMenuInteractable clears it.
        /// </summary>
        private WristMenuTriggerData activeMenuTrigger;
        private readonly IWristMenuView menuView;
        private readonly Transform localPlayerHead;

        /// <summary>
        /// Assigns handedness to both triggers, subscribes to their open buttons and registers as a
        /// grab blocker for both hands; Stop undoes the registration.
        /// </summary>
        public WristMenuInteractionHandler(IWristMenuView menuView, WristMenuTriggerData leftMenuTrigger, WristMenuTriggerData rightMenuTrigger, LocalPlayer localPlayer, WristMenuBlockerHandler blockerHandler)
        {
            this.menuView = menuView;
            this.localPlayer = localPlayer;
            this.blockerHandler = blockerHandler;
            localPlayerHead = localPlayer.PlayerData.headset;
            this.leftMenuTrigger = SetupMenuTrigger(leftMenuTrigger, Handedness.Left);
            this.rightMenuTrigger = SetupMenuTrigger(rightMenuTrigger, Handedness.Right);
            menuTriggers = new WristMenuTriggerData[] {this.leftMenuTrigger, this.rightMenuTrigger};

            localPlayer.AddHandGrabbingBlocker(Handedness.Left, this);
            localPlayer.AddHandGrabbingBlocker(Handedness.Right, this);
        }

        private WristMenuTriggerData SetupMenuTrigger(WristMenuTriggerData menuTrigger, Handedness handedness)
        {
            menuTrigger.handedness = handedness;
            menuTrigger.openButton.OnClicked += OnOpenMenuPressed;
            return menuTrigger;
        }
        
        public void Tick()
        {
            foreach (WristMenuTriggerData menuTrigger in menuTriggers)
            {
                // Cosine between the trigger's up axis and world up, both unit vectors: 1 when it
                // points straight up, 0 when it is horizontal.
                float dot = Vector3.Dot(menuTrigger.triggerTransform.up, Vector3.up);
                bool menuTriggerInEnableRange = dot > menuTrigger.upFacingEnableThreshold;
                bool menuTriggerInDisableRange = dot < menuTrigger.upFacingDisableThreshold;

                // Accessibility is refreshed first because every branch below depends on it.
                UpdateMenuAccessibility(menuTrigger);

                // With no menu open, each accessible trigger is shown or hidden by the focus test.
                if (activeMenuTrigger == null && menuTrigger.isMenuAccessible)
                {
                    menuTrigger.inPlayerFocus = GetMenuInFocus(menuTrigger, menuTriggerInEnableRange, menuTriggerInDisableRange);
                    UpdateMenuInteractable(menuTrigger, menuTrigger.inPlayerFocus);
                }
                else if (((activeMenuTrigger == menuTrigger && menuView.IsVisible) && menuTriggerInDisableRange) || !menuTrigger.isMenuAccessible)
                {
                    // Reached when the open menu's wrist tilts into the disable range, or when
                    // this trigger's hand is not accessible. The trigger is deactivated, which
                    // clears activeMenuTrigger if it was this one, and the view is hidden.
                    UpdateMenuInteractable(menuTrigger, false);
                    menuView.Hide();
                }
                else if (activeMenuTrigger == menuTrigger && !menuView.IsVisible && menuTrigger.isMenuAccessible)
                {
                    // The view was hidden elsewhere, for example by its close button, so the
                    // trigger is released and activeMenuTrigger is cleared, letting the first
                    // branch take over on the next Tick.
                    UpdateMenuInteractable(menuTrigger, false);
                }
            }
        }
        
        /// <summary>
        /// A second call does nothing, because localPlayer has been cleared.
        /// </summary>
        public void Stop()
        {
            if (localPlayer != null)
            {
                localPlayer.RemoveHandGrabbingBlocker(Handedness.Left, this);
                localPlayer.RemoveHandGrabbingBlocker(Handedness.Right, this);
                localPlayer = null;
            }
        }

        /// <summary>
        /// Finds the trigger above the clicked interactable and opens the menu on that trigger's
        /// hand.
        /// </summary>
        private void OnOpenMenuPressed(ClickEventArgs clickEventArgs)
        {
            WristMenuTriggerData wristMenuTriggerData = clickEventArgs.interactable.GetComponentInParent<WristMenuTriggerData>();
            OpenMenu(wristMenuTriggerData.handedness);
        }

        public void OpenMenu(Handedness handedness)
        {
            menuView.SetWristAttachment(localPlayer.PlayerData.GetHandReferences(handedness).menuContainer);
            menuView.Show();
            // Setting the active trigger stops the focus test for both triggers and makes
            // IsGrabbingBlockedForHand block this hand.
            activeMenuTrigger = GetMenuTrigger(handedness);
        }

        /// <summary>
        /// Focus requires the head to look toward the trigger: with playerLookAtThreshold at 0.9,
        /// for example, the trigger must lie within about 26 degrees of the head's forward axis.
        /// Inside that cone, the enable and disable tilt ranges give hysteresis; with enable at 0.7
        /// and disable at 0.5, a tilt of 0.6 keeps the previous result.
        /// </summary>
        private bool GetMenuInFocus(WristMenuTriggerData menuTrigger, bool menuTriggerInEnableRange, bool menuTriggerInDisableRange)
        {
            Vector3 menuTriggerDirection = Vector3.Normalize(menuTrigger.triggerTransform.position - localPlayerHead.position);
            Vector3 playerForwardDirection = localPlayerHead.forward;

            if (Vector3.Dot(menuTriggerDirection, playerForwardDirection) > menuTrigger.playerLookAtThreshold)
            {
                if (!menuTrigger.inPlayerFocus && menuTriggerInEnableRange)
                {
                    return true;
                }
                else if (menuTrigger.inPlayerFocus && menuTriggerInDisableRange)
                {
                    return false;
                }
                else
                {
                    return menuTrigger.inPlayerFocus;
                }
            }

            // Looking away loses focus whatever the tilt.
            return false;
        }

        /// <summary>
        /// Blocks grabbing only on the hand whose wrist holds the open menu.
        /// </summary>
        bool LocalPlayer.IHandGrabbingBlocker.IsGrabbingBlockedForHand(Handedness handedness)
        {
            return (handedness == Handedness.Left && IsMenuActiveOnLeftWrist) || (handedness == Handedness.Right && IsMenuActiveOnRightWrist);
        }

        private void UpdateMenuInteractable(WristMenuTriggerData menuTrigger, bool isInteractable)
        {
            // SetActive runs on every call, but the event fires only on a change.
            bool changedState = menuTrigger.isInteractable != isInteractable;
            menuTrigger.isInteractable = isInteractable;
            menuTrigger.gameObject.SetActive(isInteractable);
            if (changedState)
            {
                OnWristMenuTriggerVisibilityChanged?.Invoke(menuTrigger, isInteractable);
            }
            if (!isInteractable && activeMenuTrigger == menuTrigger)
            {
                activeMenuTrigger = null;
            }
        }

        private void UpdateMenuAccessibility(WristMenuTriggerData menuTrigger)
        {
            Handedness handedness = menuTrigger.handedness;
            // The menu is accessible only with an empty hand, no grab input held and the blocker
            // handler allowing menus.
            menuTrigger.isMenuAccessible = localPlayer.IsHandEmpty(handedness) && !localPlayer.IsGrabInputActive(handedness) && blockerHandler.IsMenuAvailable;
        }
        
        /// <summary>
        /// Both trigger lookups throw NotSupportedException for any handedness other than left or
        /// right.
        /// </summary>
        private WristMenuTriggerData GetMenuTrigger(Handedness handedness)
        {
            switch (handedness)
            {
                case Handedness.Left:
                    return leftMenuTrigger;
                case Handedness.Right:
                    return rightMenuTrigger;
                default:
                    throw new NotSupportedException();
            }
        }

        public WristMenuTriggerData GetOppositeMenuTrigger(Handedness handedness)
        {
            switch (handedness)
            {
                case Handedness.Left:
                    return rightMenuTrigger;
                case Handedness.Right:
                    return leftMenuTrigger;
                default:
                    throw new NotSupportedException();
            }
        }
        
        public bool IsHandAttachmentVisible(Handedness handedness)
        {
            bool isVisible;
            switch (handedness)
            {
                case Handedness.Left:
                    isVisible = IsMenuActiveOnLeftWrist;
                    break;
                case Handedness.Right:
                    isVisible = IsMenuActiveOnRightWrist;
                    break;
                default:
                    // Any other handedness reports whether a menu is open on either wrist.
                    isVisible = IsWristMenuVisible;
                    break;
            }
            return isVisible;
        }
    }
}
