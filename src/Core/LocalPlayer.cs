/*
 * Keeps per-hand state for the local player in two-slot arrays indexed by Handedness: grab
 * blockers, whether grab input is active, and what each hand holds. TryGrab asks that hand's
 * blockers before storing the object, and Release clears it.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Bowser.Core
{
    public class LocalPlayer
    {
        public interface IHandGrabbingBlocker
        {
            bool IsGrabbingBlockedForHand(Handedness handedness);
        }

        public LocalPlayerData PlayerData { get; }

        /// <summary>
        /// Index 0 is left and 1 is right; a Handedness value outside those throws
        /// IndexOutOfRangeException.
        /// </summary>
        private readonly List<IHandGrabbingBlocker>[] grabbingBlockers = { new List<IHandGrabbingBlocker>(), new List<IHandGrabbingBlocker>() };
        private readonly bool[] grabInputActive = new bool[2];
        private readonly GameObject[] heldObjects = new GameObject[2];

        public LocalPlayer(LocalPlayerData playerData)
        {
            PlayerData = playerData;
        }

        public void AddHandGrabbingBlocker(Handedness handedness, IHandGrabbingBlocker blocker)
        {
            // The same blocker can be added twice; Remove takes out one copy per call.
            grabbingBlockers[(int)handedness].Add(blocker);
        }

        public void RemoveHandGrabbingBlocker(Handedness handedness, IHandGrabbingBlocker blocker)
        {
            grabbingBlockers[(int)handedness].Remove(blocker);
        }

        /// <summary>Set by the controller input of that hand.</summary>
        public void SetGrabInputActive(Handedness handedness, bool isActive)
        {
            grabInputActive[(int)handedness] = isActive;
        }

        public bool IsGrabInputActive(Handedness handedness)
        {
            return grabInputActive[(int)handedness];
        }

        public bool IsHandEmpty(Handedness handedness)
        {
            // Unity's equality makes a destroyed object compare equal to null, so the hand reads
            // as empty once its held object is destroyed.
            return heldObjects[(int)handedness] == null;
        }

        /// <returns>False when a blocker blocks grabbing with that hand, and the object is not held.</returns>
        public bool TryGrab(Handedness handedness, GameObject grabbedObject)
        {
            // Any stops at the first blocker that says yes; with no blockers the grab always
            // succeeds and replaces whatever the hand held.
            if (grabbingBlockers[(int)handedness].Any(blocker => blocker.IsGrabbingBlockedForHand(handedness)))
            {
                return false;
            }

            heldObjects[(int)handedness] = grabbedObject;
            return true;
        }

        public void Release(Handedness handedness)
        {
            heldObjects[(int)handedness] = null;
        }
    }
}
